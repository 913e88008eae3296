/*
 * Loads one cross-promo entry, passing it to one callback or a string to the other.
 */
namespace LordaRel.Internal {
  interface IRealTimeZuesProvider {
    void LoadAd(System.Action<CrossPromoEntry> succeeded, System.Action<string> failed);
  }
}
