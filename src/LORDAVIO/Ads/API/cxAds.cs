/*
 * Keeps one load state per layout ad type and drives the ad network through it. A preload moves a
 * type from NoAd to Loading, and the network's answer sets it to AdReady on fill or back to NoAd.
 * Show and close act only on an AdReady type, and closing returns it to NoAd, so it must be
 * preloaded again before the next show.
 */
using System.Collections.Generic;
using LORDAVIO.Internal;

namespace LORDAVIO.Ads.API {
    /// <summary>
    /// Layout ads over the ad network, one state per type.
    /// </summary>
    public static class cxAds {

        private static readonly Dictionary<LayoutAdType, AdState> _states = new Dictionary<LayoutAdType, AdState>();

        public static AdState GetLayoutAdState(LayoutAdType type) {
            AdState state;
            return _states.TryGetValue(type, out state) ? state : AdState.NoAd;
        }

        public static void PreloadLayoutAd(LayoutAdType type) {
            // A repeated preload while a type is Loading or AdReady does nothing.
            if (GetLayoutAdState(type) != AdState.NoAd) {
                return;
            }

            _states[type] = AdState.Loading;
            InternalUtil.GetRuntimeBehaviour().StartCoroutine(AdNetwork.Load(type.ToString(), (filled) => {
                _states[type] = filled ? AdState.AdReady : AdState.NoAd;
            }));
        }

        public static void ShowLayoutAd(LayoutAdType type) {
            if (GetLayoutAdState(type) == AdState.AdReady) {
                AdNetwork.Show(type.ToString());
            }
        }

        public static void CloseLayoutAd(LayoutAdType type) {
            if (GetLayoutAdState(type) == AdState.AdReady) {
                AdNetwork.Close(type.ToString());
                _states[type] = AdState.NoAd;
            }
        }
    }
}
