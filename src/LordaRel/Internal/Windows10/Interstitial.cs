/*
 * Creates interstitial ads, optionally wiring ready, completed, cancelled and error callbacks that
 * each take an object argument; InterstitialAdState runs from NotReady to Closed.
 */
namespace LordaRel.Internal.Windows10 {
  public interface IInterstitialAdFactory {
    IInterstittialAd CreateAd();
    IInterstittialAd CreateAd(System.Action<object> readyCallback, System.Action<object> completedCallback, System.Action<object> cancelledCallback, System.Action<object> errorCallback);
  }

  public enum InterstitialAdState {
    NotReady,
    Ready,
    Showing,
    Closed
  }
}
