/*
 * Three ad display choices: Current, Normal and VR, numbered from zero.
 */
namespace LORDAVIO.Ads.API {
  public enum AdDisplayMode {
    Current,
    Normal,
    VR,
  }
}
