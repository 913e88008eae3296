/*
 * Holds the game's shared service state in static fields that Init resets and fills. It counts
 * sessions in PlayerPrefs, creates the Play wrapper, starts interstitial and rewarded video loads,
 * and downloads an XML settings file on the runtime behaviour when the build profile enables it.
 * IsInitDone stays false until that download ends, whether it succeeds or not, so callers poll it
 * before reading variables or the start message. The nested classes read the same state: Settings
 * reads the profile and parsed variables, VR the XR flags and Ads the load results.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using LORDAVIO.AssetBundles.API;
using LORDAVIO.Internal;
using UnityEngine;
using UnityEngine.XR;

namespace LordaRel
{
    /// <summary>
    /// Entry point of the game's services: sessions, online settings, VR state, ads and play services.
    /// </summary>
    public static class CxApi
    {
        private const string SessionCountKey = "cx_session_count";
        private const string SessionVersionKey = "cx_session_version";

        private static BuildProfile _buildProfile;
        private static readonly Dictionary<string, string> _variables = new Dictionary<string, string>();
        private static bool _initDone;
        private static bool _firstSession;
        private static bool _updateSession;
        private static string _startMessage;

        public static Play Play { get; private set; }

        public static void Init(BuildProfile profile, IPlayService playService)
        {
            _buildProfile = profile;
            _initDone = false;
            _variables.Clear();
            _startMessage = null;

            int sessions = PlayerPrefs.GetInt(SessionCountKey, 0);
            // Worked through: on a fresh install the count is 0, so this is the first session and
            // not an update session. On the next launch with the same version, the count is 1 and
            // the stored version matches, so neither is true. After Application.version changes,
            // the stored version differs, and IsUpdateSession is true for that one launch.
            _firstSession = sessions == 0;
            _updateSession = !_firstSession && PlayerPrefs.GetString(SessionVersionKey) != Settings.GetAppVersion();
            PlayerPrefs.SetInt(SessionCountKey, sessions + 1);
            // Written after the comparison above, so the check sees the version of the previous
            // launch.
            PlayerPrefs.SetString(SessionVersionKey, Settings.GetAppVersion());

            Play = new Play(playService);
            Ads.Load();

            // An enabled flag with an empty URL counts as no online settings, and init is done at
            // once.
            if (profile.onlineSettings && !string.IsNullOrEmpty(profile.onlineSettingsURL))
            {
                InternalUtil.GetRuntimeBehaviour().StartCoroutine(_LoadOnlineSettings(profile.onlineSettingsURL));
            }
            else
            {
                _initDone = true;
            }
        }

        public static bool IsInitDone()
        {
            return _initDone;
        }

        public static bool IsFirstSession()
        {
            return _firstSession;
        }

        public static bool IsUpdateSession()
        {
            return _updateSession;
        }

        public static bool DidShowStartMessage()
        {
            return !string.IsNullOrEmpty(_startMessage);
        }

        public static string GetPlatformString()
        {
            return cxAssetBundles.CurrentPlatformString().ToLower();
        }

        private static IEnumerator _LoadOnlineSettings(string url)
        {
            // Each @@rnd@@ in the URL becomes a random non-negative number, so repeated requests
            // do not share one URL.
            url = url.Replace("@@rnd@@", string.Empty + UnityEngine.Random.Range(0, int.MaxValue));

            using (var www = new WWW(url))
            {
                yield return www;

                if (string.IsNullOrEmpty(www.error))
                {
                    ParseSettings(www.text);
                }
            }

            // Set whether or not the download or the parse succeeded; after a failure the
            // variables stay empty and GetVariable returns its default.
            _initDone = true;
        }

        private static void ParseSettings(string config)
        {
            XElement root;
            try
            {
                root = XDocument.Parse(config).Root;
            }
            catch (Exception)
            {
                Debug.LogWarning("[lordarel] online settings file was invalid!");
                return;
            }

            if (root.Name != "settings")
                return;

            var variables = root.Element("variables");
            if (variables != null)
            {
                foreach (var variable in variables.Elements("variable"))
                {
                    var name = variable.Attribute("name");
                    var value = variable.Attribute("value");
                    // A variable missing either attribute is skipped; a repeated name keeps the
                    // last value.
                    if (name != null && value != null)
                        _variables[name.Value] = value.Value;
                }
            }

            var startMessage = root.Element("start_message");
            // DidShowStartMessage turns true only here, after a non-empty start_message has been
            // parsed and logged.
            if (startMessage != null && !string.IsNullOrEmpty(startMessage.Value))
            {
                _startMessage = startMessage.Value;
                Debug.Log(_startMessage);
            }
        }

        public static class Settings
        {
            public static BuildProfile BuildProfile
            {
                get { return _buildProfile; }
            }

            public static string GetVariable(string name, string def)
            {
                string value;
                return _variables.TryGetValue(name, out value) ? value : def;
            }

            public static bool HasBuildFlag(string flag)
            {
                // Throws when called before Init, as _buildProfile is still null then.
                return Array.IndexOf(_buildProfile.buildFlags, flag) >= 0;
            }

            public static string GetAppVersion()
            {
                return Application.version;
            }
        }

        public static class VR
        {
            public static bool IsVREnabled()
            {
                return XRSettings.enabled;
            }

            // The device has not caught up with the requested mode yet.
            public static bool IsSwitchingMode()
            {
                return XRSettings.enabled != XRSettings.isDeviceActive;
            }
        }

        public static class Ads
        {
            private static bool _hasAd;
            private static bool _hasRewardedVideo;

            internal static void Load()
            {
                _hasAd = false;
                _hasRewardedVideo = false;

                var mb = InternalUtil.GetRuntimeBehaviour();
                // Both flags start false, and each turns true only if its load reports fill, so
                // HasAd and HasRewardedVideo read false until the network answers.
                mb.StartCoroutine(AdNetwork.Load("interstitial", (ok) => { _hasAd = ok; }));
                mb.StartCoroutine(AdNetwork.Load("rewardedvideo", (ok) => { _hasRewardedVideo = ok; }));
            }

            public static bool HasAd()
            {
                return _hasAd;
            }

            public static bool HasRewardedVideo()
            {
                return _hasRewardedVideo;
            }
        }
    }
}
