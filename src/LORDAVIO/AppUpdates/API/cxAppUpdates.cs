/*
 * Checks a remote XML version list against the running app. CheckForUpdates runs _CheckVersion as
 * a coroutine on a shared runtime behaviour, which downloads the BuildProfile's online settings
 * URL, passes the text to ParseVersionInfo, and reports either the resulting status or an error
 * message. ParseVersionInfo writes the status and store URL into static fields, so
 * latestUpdateStatus, lastCheck and OpenStorePage reflect the most recent check. Versions are
 * compared as integers built by ConvertToNumericVersion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LordaRel;
using UnityEngine;
using LORDAVIO.Internal;
using System.Xml.Linq;

namespace LORDAVIO.AppUpdates.API
{
    public static class cxAppUpdates
    {
        /// <summary>
        /// This is static state shared by all callers, and it is reset to Unknown at the start of
        /// every check.
        /// </summary>
        private static UpdateStatus _latestUpdateStatus = UpdateStatus.Unknown;
        private static DateTime _lastCheck;
        private static string _storeURL;

        public static UpdateStatus latestUpdateStatus
        {
            get { return _latestUpdateStatus; }
        }

        public static DateTime lastCheck
        {
            get { return _lastCheck; }
        }

        public static void CheckForUpdates(Action<UpdateStatus> checkCompleted, Action<string> checkFailed)
        {
            var mb = InternalUtil.GetRuntimeBehaviour();

            // Null callbacks are tolerated by wrapping them, because the coroutine calls both
            // wrappers without checking.
            mb.StartCoroutine(_CheckVersion((ok) =>
            {
                if(checkCompleted != null)
                    checkCompleted(ok);

            }, (fail) =>
            {
                if (checkFailed != null)
                    checkFailed(fail);
            }));
        }

        public static void OpenStorePage()
        {
            // This does nothing until a check has found a matching version entry with a store_url.
            if (!string.IsNullOrEmpty(_storeURL))
            {
                Application.OpenURL(_storeURL);
            }
        }

        private static IEnumerator _CheckVersion(Action<UpdateStatus> checkCompleted, Action<string> checkFailed)
        {
            _latestUpdateStatus = UpdateStatus.Unknown;
            // lastCheck records when a check began, not when it finished or whether it succeeded.
            _lastCheck = DateTime.Now;

            BuildProfile bp = CxApi.Settings.BuildProfile;
            // check online config

            bool wwwCompleted = false;
            if (bp != null && bp.onlineSettings)
            {
                string url = bp.onlineSettingsURL;
                if (!string.IsNullOrEmpty(url))
                {
                    // Every "@@rnd@@" in the URL becomes a random non-negative integer, so
                    // repeated checks request a different URL.
                    url = url.Replace("@@rnd@@", string.Empty + UnityEngine.Random.Range(0, int.MaxValue));

                    var www = new WWW(url);
                    // The download is polled once per second of scaled time until it finishes.
                    while (!www.isDone)
                        yield return new WaitForSeconds(1);

                    // On a download error wwwCompleted stays false, so a failure is reported
                    // below.
                    if (string.IsNullOrEmpty(www.error))
                    {
                        //load online settings
                        wwwCompleted = ParseVersionInfo(www.text);
                        www.Dispose();
                    }
                    else
                    {
                        www.Dispose();
                    }
                }
            }

            // Success depends only on the file being valid settings XML; if no version entry
            // matches, checkCompleted still runs with Unknown.
            if (wwwCompleted)
            {
                checkCompleted(_latestUpdateStatus);
            }
            else if(bp == null || !bp.onlineSettings || string.IsNullOrEmpty(bp.onlineSettingsURL))
            {
                // This message is used when online settings are off or have no URL. Any other
                // failure, including download errors and invalid XML, gets the generic message.
                checkFailed("Version checking requires valid online settings configured in the BuildProfile");
            }
            else
                checkFailed("Failed to load online version info");
        }

        /// <summary>
        /// Reads the string from the end and weights each dot-separated group by a further factor
        /// of 1000, ignoring other non-digit characters. "1.2.3" gives 3 + 2*1000 + 1*1000000 =
        /// 1002003, "1.10" gives 1010, and an empty string gives 0.
        /// </summary>
        private static int ConvertToNumericVersion(string v)
        {
            int n = 0;
            int vx = 1;
            int px = 1;

            for (int i = v.Length - 1; i >= 0; i--)
            {
                char c = v[i];
                if (IsNumeric(c))
                {
                    n += int.Parse(string.Empty + c) * px * vx;
                    px *= 10;
                }
                else if (c == '.')
                {
                    vx *= 1000;
                    px = 1;
                }
            }

            return n;
        }

        /// <summary>
        /// Only the ASCII digits 0 through 9 count; other Unicode digits are rejected.
        /// </summary>
        private static bool IsNumeric(char c)
        {
            if (c == '0') return true;
            else if (c == '1') return true;
            else if (c == '2') return true;
            else if (c == '3') return true;
            else if (c == '4') return true;
            else if (c == '5') return true;
            else if (c == '6') return true;
            else if (c == '7') return true;
            else if (c == '8') return true;
            else if (c == '9') return true;
            return false;
        }

        private static bool ParseVersionInfo(string config)
        {
            XDocument xdoc = null;
            // Null or empty text yields no document and a false result, with no warning logged.
            if (!string.IsNullOrEmpty(config))
            {
                bool valid = false;
                try
                {
                    //parse xml
                    xdoc = XDocument.Parse(config);
                    // A parse error and a root element other than settings both lead to the
                    // warning and a null document.
                    if (xdoc.Root.Name.ToString().Equals("settings"))
                        valid = true;
                }
                catch (Exception)
                {
                    valid = false;
                }

                if (!valid)
                {
                    Debug.LogWarning("[lordarel] online settings file was invalid!");
                    xdoc = null;
                }
            }

            //parse
            if (xdoc != null)
            {
                //parse modules

                XElement versions = xdoc.Root.Element("versions");
                if (versions != null)
                {
                    // The expected shape is a settings root with a versions child that holds
                    // version elements.
                    var versionElements = versions.Elements("version");
                    if (versionElements != null)
                    {
                        foreach (var xml in versionElements)
                        {
                            if (xml.Attributes() != null)
                            {
                                var storeURL = xml.Attribute("store_url");
                                var xversion = xml.Attribute("version");
                                var minVersion = xml.Attribute("min_version");
                                var platform = xml.Attribute("platform");
                                var profile = xml.Attribute("profile");

                                // Entries lacking store_url or version are skipped; platform and
                                // profile are optional filters.
                                if (storeURL != null && xversion != null)
                                {
                                    string xplat = platform != null ? platform.Value : string.Empty;
                                    string xprof = profile != null ? profile.Value : string.Empty;

                                    // A missing or empty profile or platform matches everything.
                                    // The profile is compared to the BuildProfile name ignoring
                                    // case. The platform value is lowercased and compared with
                                    // CxApi.GetPlatformString() as returned.
                                    bool matchesPlatform = true;

                                    //check profile
                                    if (!string.IsNullOrEmpty(xprof) && xprof.ToLower() != CxApi.Settings.BuildProfile.name.ToLower())
                                    {
                                        matchesPlatform = false;
                                    }

                                    //check platform
                                    if (matchesPlatform && !string.IsNullOrEmpty(xplat) && xplat.ToLower() != CxApi.GetPlatformString())
                                    {
                                        matchesPlatform = false;
                                    }

                                    if (matchesPlatform)
                                    {
                                        // Each matching entry overwrites the status and store URL,
                                        // so the last matching element in document order wins.
                                        int vnumber = ConvertToNumericVersion(xversion.Value);

                                        // If the remote version is newer and the local version is
                                        // below min_version, the status is UpdateRequired. If the
                                        // remote version is newer otherwise, it is
                                        // UpdateAvailable. An equal or older remote version gives
                                        // LatestVersion. For example, local 1.2.0, remote 1.3.0
                                        // and min 1.2.5 give UpdateRequired.
                                        int localVersion = ConvertToNumericVersion(CxApi.Settings.GetAppVersion());

                                        // check if remote version is later then local


                                        if (localVersion < vnumber)
                                        {
                                            // check if local version is lower then min version
                                            if (minVersion != null && localVersion < ConvertToNumericVersion(minVersion.Value))
                                            {
                                                _latestUpdateStatus = UpdateStatus.UpdateRequired;
                                            }
                                            else
                                            {
                                                _latestUpdateStatus = UpdateStatus.UpdateAvailable;
                                            }
                                        }
                                        else
                                        {
                                            _latestUpdateStatus = UpdateStatus.LatestVersion;
                                        }

                                        //store url
                                        _storeURL = storeURL.Value;
                                    }
                                }
                            }
                        }
                    }
                }

            }
            // Returns true for any valid settings document, even one with no versions element.
            return xdoc != null;
        }
    }
}
