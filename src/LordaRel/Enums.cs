/*
 * Store, VR runtime and experience-ad mode choices; for TargetStore the zero default is Other, not
 * Unknown at 1000, and VRRuntime numbers equal VRPlatform's.
 */
using UnityEngine;

namespace LordaRel {
  public enum TargetStore {
    Other,
    AppStore = 1,
    GooglePlay,
    AndroidCustom,
    WindowsStore = 5,
    Amazon,
    AppStoreTV,
    OculusMobile = 10,
    Unknown = 1000,
  }

  public enum VRRuntime {
    None = 0,
    AlpsVR = 50,
    Cardboard = 100,
    Daydream = 110,
    Oculus = 120,
    SplitStereo = 200,
    SplitStereoAPI16 = 201
  }

  public enum PrepareExperienceAdMode {
    Current, Normal, VR
  }
}
