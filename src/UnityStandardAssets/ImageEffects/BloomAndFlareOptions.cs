/*
 * Option sets for bloom and lens-flare image effects; defaults are Basic, Ghosting, Auto and
 * Screen.
 */
namespace UnityStandardAssets.ImageEffects {
  public enum TweakMode34 {
    Basic,
    Complex
  }

  public enum LensflareStyle34 {
    Ghosting = 0,
    Anamorphic = 1,
    Combined = 2
  }

  public enum HDRBloomMode {
    Auto,
    On,
    Off
  }

  public enum BloomScreenBlendMode {
    Screen,
    Add
  }
}
