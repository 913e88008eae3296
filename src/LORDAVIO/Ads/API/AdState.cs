/*
 * Ad states step by tens, with Unavailable at zero as the default.
 */
namespace LORDAVIO.Ads.API {
  public enum AdState {
    Unavailable,
    NoAd = 10,
    Loading = 20,
    AdReady = 30,
  }
}
