/*
 * Device categories numbered zero to five, Unknown first and default.
 */
namespace LordaRel {
  public enum DeviceType {
    Unknown,
    Handheld,
    Desktop,
    Console,
    TV,
    VR,
  }
}
