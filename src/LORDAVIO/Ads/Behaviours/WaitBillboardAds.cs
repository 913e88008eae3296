/*
 * Waits at startup until the tracked BillboardAds have reported ready or failed, or until timeOut
 * seconds pass, then raises OnReady. OnStart fires when the wait begins. Listeners are attached in
 * Awake so they exist before Start's wait, and they are removed in OnDestroy.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace LORDAVIO.Ads.Behaviours
{
    public class WaitBillboardAds : MonoBehaviour
    {
        public BillboardAd[] billboards;

        [Header("Events")]
        public UnityEvent OnStart;
        public UnityEvent OnReady;
        private int readyCount = 0;

        public float timeOut = 8; //8sec

        private void Awake()
        {
            // An empty inspector list falls back to every BillboardAd found in the scene.
            if (billboards.Length == 0)
                billboards = FindObjectsOfType<BillboardAd>();
     
            foreach (var b in billboards)
            {
                b.OnAdFailed.AddListener(OnCompleted);
                b.OnAdReady.AddListener(OnCompleted);
            }
        }

        private void OnDestroy()
        {
            foreach (var b in billboards)
            {
                b.OnAdFailed.RemoveListener(OnCompleted);
                b.OnAdReady.RemoveListener(OnCompleted);
            }
        }

        IEnumerator Start()
        {
            float tm = 0;

            OnStart.Invoke();

            if (billboards.Length > 0)
            {
                // readyCount grows by one for each ready or failed event. Elapsed time is the sum
                // of Time.deltaTime per frame, so with timeOut 8 the loop ends after about 8 s of
                // scaled time even if some billboards never report. With no billboards, OnReady
                // fires at once.
                while (readyCount < billboards.Length)
                {
                    yield return new WaitForEndOfFrame();
                    tm += Time.deltaTime;

                    if (tm >= timeOut)
                        break;
                }
            }

            TriggerReady();
        }

        private void TriggerReady()
        {
            OnReady.Invoke();
        }

        private void OnCompleted()
        {
            readyCount++;
        }
    }
}
