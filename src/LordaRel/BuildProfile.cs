using UnityEngine;

namespace LordaRel
{
    /// <summary>
    /// Per-build settings: ad keys, online settings, the asset bundle server and build flags.
    /// </summary>
    public class BuildProfile : ScriptableObject
    {
        public string anzuAppKey;
        public string omnivirtBillboard;

        public bool onlineSettings;
        public string onlineSettingsURL;

        public string assetBundleServerURL;
        public int cacheWithVersion;

        public string[] buildFlags = new string[0];
    }
}
