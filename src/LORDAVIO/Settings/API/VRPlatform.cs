/*
 * Headset runtimes with explicit numbers; SplitStereoAPI16 sits one above SplitStereo.
 */
namespace LORDAVIO.Settings.API {
  public enum VRPlatform {
    None = 0,
    AlpsVR = 50,
    Cardboard = 100,
    Daydream = 110,
    Oculus = 120,
    SplitStereo = 200,
    SplitStereoAPI16 = 201
  }
}
