// Stand-in for the OmniVirt ad SDK (not the SDK itself): a billboard that is fetched at once when
// loaded, or fails when BillboardAd.fill is off.
using System;
using UnityEngine;

namespace OmniVirt {
    public enum AdState { None, Fetched, Error }

    public class BillboardAd {
        public static bool fill = true;

        public BillboardAd(int adId) { }

        public AdState adState { get; private set; }

        public event Action AdStatusChanged;

        public void LoadAd(GameObject plane) {
            adState = fill ? AdState.Fetched : AdState.Error;
            if (AdStatusChanged != null) AdStatusChanged();
        }
    }
}
