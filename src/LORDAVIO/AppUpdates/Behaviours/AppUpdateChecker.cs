/*
 * Wraps cxAppUpdates and turns a check result into UnityEvents. OnCheck fires on every request.
 * Then either a fresh network check or the cached status leads to OnCompleted plus one
 * status-specific event, or a failure leads to OnFailed. The time of the last successful check is
 * static, so every instance shares one interval.
 */
using UnityEngine;
using UnityEngine.Events;
using LORDAVIO.AppUpdates.API;

namespace LORDAVIO.AppUpdates.Behaviours
{
    public class AppUpdateChecker : MonoBehaviour
    {
        [Header("Events")] 
        public UnityEvent OnCheck;
        public UnityEvent OnUpToDate;
        public UnityEvent OnUpdateAvailable;
        public UnityEvent OnUpdateRequired;
        public UnityEvent OnCompleted;
        public UnityEvent OnFailed;

        public bool checkOnStart = true;
        public float checkInterval = 720; // 12h
        /// <summary>
        /// A value of 0 means no successful check yet, and failures reset it to 0 so the next call
        /// checks again.
        /// </summary>
        private static float _lastCheck = 0;

        void Start()
        {
            if (checkOnStart)
            {
                CheckForUpdates();
            }
        }

        public void OpenStorePage()
        {
            cxAppUpdates.OpenStorePage();
        }

        public void CheckForUpdates(bool ignoreInterval = false)
        {
            TriggerCheck();

            // Within the interval no request is made and the cached cxAppUpdates status is
            // replayed; ignoreInterval forces a request.
            if (IsIntervalExpired() || ignoreInterval)
            {
                cxAppUpdates.CheckForUpdates((check) =>
                {
                    _lastCheck = Time.realtimeSinceStartup;
                    TriggerCompleted(check);
                },
                (fail) =>
                {
                    _lastCheck = 0;
                    TriggerFailed(fail);
                });
            }
            else
            {
                TriggerCompleted(cxAppUpdates.latestUpdateStatus); 
            }
        }

        private bool IsIntervalExpired()
        {
            if (_lastCheck <= 0)
                return true;

            // The interval is in seconds of Time.realtimeSinceStartup, so a check that finished at
            // 100 with checkInterval 720 is reused until 820.
            return Time.realtimeSinceStartup > _lastCheck + checkInterval;
        }

        private void TriggerCheck()
        {
            OnCheck.Invoke();
        }

        private void TriggerFailed(string err)
        {
            OnFailed.Invoke();
        }

        private void TriggerUpToDate()
        {
            OnUpToDate.Invoke();
        }

        private void TriggerUpdateAvailable()
        {
            OnUpdateAvailable.Invoke();
        }

        private void TriggerUpdateRequired()
        {
            OnUpdateRequired.Invoke();
        }

        private void TriggerCompleted(UpdateStatus status)
        {
            // OnCompleted always fires first, and an Unknown status fires no status-specific
            // event.
            OnCompleted.Invoke();

            if(status == UpdateStatus.UpdateAvailable)
                TriggerUpdateAvailable();
            else if (status == UpdateStatus.UpdateRequired)
                TriggerUpdateRequired();
            else if (status == UpdateStatus.LatestVersion)
                TriggerUpToDate();
        }
    }
}
