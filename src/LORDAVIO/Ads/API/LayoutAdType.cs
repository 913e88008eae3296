/*
 * The single kind, CornerAd, is 100, so a default value names no member.
 */
namespace LORDAVIO.Ads.API {
  public enum LayoutAdType {
    CornerAd = 100
  }
}
