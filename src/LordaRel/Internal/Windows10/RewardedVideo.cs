/*
 * Callback kinds an ad raises, and the single ad type, Video.
 */
namespace LordaRel.Internal.Windows10 {
  public enum AdCallback {
    Ready,
    Completed,
    Error,
    Cancelled
  }

  public enum AdType {
    Video
  }
}
