/*
 * Device categories numbered zero to five, with Unknown as the default.
 */
namespace LORDAVIO.Settings.API {
  public enum DeviceClass {
    Unknown,
    Handheld,
    Desktop,
    Console,
    TV,
    VR
  }
}
