/*
 * Picks one billboard ad from several providers once CxApi has finished its init. Each provider's
 * Init returns a CPM, and a negative CPM drops that provider. The rest are asked to load in
 * falling CPM order until one reports fill. OnAdReady fires for that first fill; OnAdFailed fires
 * when every ranked provider has declined, or at once when none was ranked.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Admix.AdmixCore;
using LordaRel;
using UnityEngine;
using UnityEngine.Events;

namespace LORDAVIO.Ads.Behaviours
{
    /// <summary>
    /// Mediates between billboard ad providers: the highest CPM loads first, and a provider that
    /// reports no fill passes on to the next.
    /// </summary>
    public class BillboardAd : MonoBehaviour
    {
        public string placementTag;
        public bool allowVideo;
        public bool allowInteraction;

        public AdvirObject adMixVideo;
        public AdvirObject adMixImage;

        public BillboardAdProvider[] providers;

        [Header("Events")]
        public UnityEvent OnAdReady;
        public UnityEvent OnAdFailed;

        IEnumerator Start()
        {
            // The CPMs come from the online settings.
            while (!CxApi.IsInitDone())
                yield return null;

            var ranked = new List<KeyValuePair<int, BillboardAdProvider>>();
            foreach (var provider in providers)
            {
                int cpm = provider.Init(this);
                if (cpm >= 0)
                    ranked.Add(new KeyValuePair<int, BillboardAdProvider>(cpm, provider));
            }

            // OrderByDescending is stable, so providers with equal CPM keep their order from the
            // providers array: with CPMs 5, 8 and 5, the queue is the second, then the first, then
            // the third.
            LoadNext(ranked.OrderByDescending(r => r.Key).Select(r => r.Value).ToList(), 0);
        }

        private void LoadNext(List<BillboardAdProvider> queue, int index)
        {
            if (index >= queue.Count)
            {
                OnAdFailed.Invoke();
                return;
            }

            var provider = queue[index];
            provider.LoadAd((filled) =>
            {
                if (filled)
                {
                    Debug.Log("Billboard filled by " + provider.GetProviderName());
                    OnAdReady.Invoke();
                }
                else
                {
                    LoadNext(queue, index + 1);
                }
            });
        }
    }
}
