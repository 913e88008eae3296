/*
 * Runs the corner layout ad for a scene object by reading its state from cxAds, and fires a
 * UnityEvent for each load, load-complete, show or fail step. Start and ShowAd either preload an
 * ad in the NoAd state and wait, wait on an ad already Loading, show an AdReady ad, or fail. The
 * two coroutines check the state at the end of each frame until it leaves Loading, and then show
 * the ad or fire OnFail. closeOnDestroy closes the ad when the object is destroyed.
 */
using LORDAVIO.Ads.API;
using UnityEngine;
using UnityEngine.Events;

namespace LORDAVIO.Ads.Behaviours {
    public class CornerAd : MonoBehaviour {

        [Header("Events")]
        public UnityEvent OnLoad;
        public UnityEvent OnLoadComplete;
        public UnityEvent OnShow;
        public UnityEvent OnFail;


        public bool loadOnStart = true;
        public bool showOnStart = true;
        public bool closeOnDestroy = true;

        private void Start() {

            // An ad that is already ready reports load-complete here. Its state is not NoAd, so
            // the else branch below shows it when showOnStart is set.
            if (loadOnStart && cxAds.GetLayoutAdState(LayoutAdType.CornerAd) == AdState.AdReady) {
                TriggerLoadComplete();
            }

            if (loadOnStart && cxAds.GetLayoutAdState(LayoutAdType.CornerAd) == AdState.NoAd) {
                TriggerLoad();
                cxAds.PreloadLayoutAd(LayoutAdType.CornerAd);
                StartCoroutine(WaitForLoad(showOnStart));
            } else {
                if (showOnStart) {
                    ShowAd();
                }
            }

        }

        void OnDestroy() {
            if (closeOnDestroy) {
                CloseAd();
            }
        }

        public void ShowAd() {

            // No ad yet: start a preload and show it once loading finishes.
            if (cxAds.GetLayoutAdState(LayoutAdType.CornerAd) == AdState.NoAd) {
                TriggerLoad();
                cxAds.PreloadLayoutAd(LayoutAdType.CornerAd);
                StartCoroutine(WaitForLoad(true));
                return;
            }

            // A load is already running, so OnLoad is not fired again and the coroutine only waits
            // to show.
            if (cxAds.GetLayoutAdState(LayoutAdType.CornerAd) == AdState.Loading) {
                StartCoroutine(WaitForShow());
                return;
            }

            if (cxAds.GetLayoutAdState(LayoutAdType.CornerAd) == AdState.AdReady) {
                TriggerShow();
                cxAds.ShowLayoutAd(LayoutAdType.CornerAd);
                return;
            }

            // Reached for any state other than NoAd, Loading or AdReady.
            TriggerFail();
        }




        private System.Collections.IEnumerator WaitForLoad(bool showWhenLoaded) {
            while (cxAds.GetLayoutAdState(LayoutAdType.CornerAd) == AdState.Loading) {
                yield return new WaitForEndOfFrame();
            }

            // Any state other than AdReady after Loading ends counts as a failed load.
            if (cxAds.GetLayoutAdState(LayoutAdType.CornerAd) == AdState.AdReady) {
                TriggerLoadComplete();
                if (showWhenLoaded) {
                    TriggerShow();
                    cxAds.ShowLayoutAd(LayoutAdType.CornerAd);
                }
            } else {
                TriggerFail();
            }
        }

        /// <summary>
        /// Works like WaitForLoad, but it always shows the ad and never fires OnLoadComplete.
        /// </summary>
        private System.Collections.IEnumerator WaitForShow() {
            while (cxAds.GetLayoutAdState(LayoutAdType.CornerAd) == AdState.Loading) {
                yield return new WaitForEndOfFrame();
            }

            if (cxAds.GetLayoutAdState(LayoutAdType.CornerAd) == AdState.AdReady) {
                TriggerShow();
                cxAds.ShowLayoutAd(LayoutAdType.CornerAd);
            } else {
                TriggerFail();
            }
        }

        public void CloseAd() {
            cxAds.CloseLayoutAd(LayoutAdType.CornerAd);
        }

        void TriggerLoad() {
            OnLoad.Invoke();
        }

        void TriggerLoadComplete() {
            OnLoadComplete.Invoke();
        }

        void TriggerShow() {
            OnShow.Invoke();
        }

        void TriggerFail() {
            OnFail.Invoke();
        }

    }
}
