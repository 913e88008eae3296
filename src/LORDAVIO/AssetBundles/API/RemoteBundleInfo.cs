/*
 * Pairs a remote bundle URL with a uint CRC; defaults are null and zero.
 */
namespace LORDAVIO.AssetBundles.API {
  public struct RemoteBundleInfo {
    public string url;
    public uint crc;
  }
}
