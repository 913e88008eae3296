/*
 * Base for billboard ad providers: subclasses supply setup, loading, interactivity and a provider
 * name, and the shared helpers read that provider's settings through CxApi.Settings. GetCpmConfig
 * builds its setting keys from the lowercased provider name and uses GetSettingsInt to parse each
 * one as an integer.
 */
using LORDAVIO.Ads.API;
using LordaRel;
using System;
using UnityEngine;

namespace LORDAVIO.Ads.Behaviours
{
    public abstract class BillboardAdProvider : MonoBehaviour
    {
        public abstract int Init(BillboardAd container);
        public abstract void LoadAd(Action<bool> completed);
        public abstract bool IsInteractable();
        public abstract string GetProviderName();

        protected virtual int GetCpmConfig(int defaultCpm = 0) {
            int cpmRandLow = GetSettingsInt("cx_" + GetProviderName().ToLower() + "_cpmlow", 0);
            // A high bound of -1 (its default) turns the random range off.
            int cpmRandHigh = GetSettingsInt("cx_" + GetProviderName().ToLower() + "_cpmhigh", -1);

            int cpm = GetSettingsInt("cx_" + GetProviderName().ToLower() + "_cpm", defaultCpm);
            // Example: cpmlow 5 and cpmhigh 10 give 5 to 10. Range's upper bound is exclusive for
            // ints, so the +1 lets 10 be drawn. If high is not above low, the fixed cpm setting or
            // defaultCpm is used.
            if (cpmRandHigh > -1 && cpmRandHigh > cpmRandLow) {
                cpm = UnityEngine.Random.Range(cpmRandLow, cpmRandHigh + 1);
            }

            return cpm;
        }

        protected int GetSettingsInt(string name, int def) {
            int retvalue = def;

            string value = CxApi.Settings.GetVariable(name, string.Empty + def);
            if (int.TryParse(value, out retvalue)) {
                //parse success
            }
            else {
                // A failed TryParse leaves retvalue at 0, so the default has to be restored here.
                retvalue = def;
            }

            return retvalue;
        }

    }
}
