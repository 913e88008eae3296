/*
 * Loads Unity asset bundles either over HTTP or from StreamingAssets, hands the result to
 * callbacks and returns a progress wrapper straight away. Remote loads resolve relative paths
 * against the build profile's server URL. The profile's cache version decides whether Unity's
 * versioned cache is used, and the loads run on a coroutine borrowed from a runtime MonoBehaviour.
 * LoadRemoteBundleInfo fetches the bundle's .manifest text and extracts its CRC, which can then be
 * passed to LoadRemoteBundle to verify the download.
 */
using LordaRel;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace LORDAVIO.AssetBundles.API {
    public static class cxAssetBundles {

        //Load remote bundle over http, if a version > 0 is set then version control is used for caching.
        public static Progress LoadRemoteBundle(string url, Action<AssetBundle> ready, Action<string> error = null) {
            // A crc of 0 tells Unity to skip the CRC check.
            return LoadRemoteBundle(url, 0, ready, error);
        }

        public static Progress LoadRemoteBundle(string url, uint crc, Action<AssetBundle> ready, Action<string> error = null) {


            url = PatchURL(url); // make sure to add the cdn address if set.
            var version = GetCacheVersion();

            UnityWebRequest w;
            // A positive version stores and reuses the bundle in Unity's cache under this URL and
            // version. With 0, the overload without a version is used.
            if (version > 0) {
                w = UnityWebRequestAssetBundle.GetAssetBundle(url, version, crc);
            }else {
                w = UnityWebRequestAssetBundle.GetAssetBundle(url, crc); 
            }

            // Try to avoid caching in intermediate http proxies.
            w.SetRequestHeader("Cache-Control", "no-cache, no-store, must-revalidate");
            w.SetRequestHeader("Pragma", "no-cache");
            w.SetRequestHeader("Expires", "0");

            // The lambdas let callers pass null callbacks, since DownloadBundleCoroutine invokes
            // both unconditionally.
            StartCoroutine(DownloadBundleCoroutine(w, (done) => {
                if(ready != null){
                    ready(done);
                }
            }, (failed) => {
                if(error != null)
                    error(failed);
            }
            ));
            
            // Returned immediately, while the download keeps running on the coroutine.
            return new DownloadProgress(w);
        }

        public static bool IsBundleCached(string url) {
            url = PatchURL(url); // make sure to add the cdn address if set.
            // Uses the same patched URL and version as LoadRemoteBundle, so it checks the entry
            // that load would use.
            return Caching.IsVersionCached(url, (int)GetCacheVersion());
        }

        private static uint GetCacheVersion(){
             // The cast runs before the sign check, so a negative setting wraps to a large value
             // and is then replaced by 0. For example, -1 gives 0 and 3 gives 3.
             var version = (uint)CxApi.Settings.BuildProfile.cacheWithVersion;
            if (CxApi.Settings.BuildProfile.cacheWithVersion < 0) {
                version = 0;
            }
            return version;
        }

        public static void ClearCache() {
            Caching.ClearCache();
        }

        static Coroutine StartCoroutine(IEnumerator r){
            // A static class cannot run coroutines itself, so they run on the runtime behaviour
            // and stop if that object is disabled or destroyed.
            return LORDAVIO.Internal.InternalUtil.GetRuntimeBehaviour().StartCoroutine(r);
        }
    
        //If a CDN is used then default url is patched, otherwise expects a full address to the bundle.
        static string PatchURL(string url){
            // Any URL starting with "http", including https, is used as given. Otherwise the path
            // is appended to the server URL with no separator added.
            if(url.StartsWith("http"))
                return url;

            return CxApi.Settings.BuildProfile.assetBundleServerURL + url;
        }
    
        public static void LoadRemoteBundleInfo(string bundleURL, Action<RemoteBundleInfo> ready, Action<string> error = null) {
            bundleURL = PatchURL(bundleURL);
            // Unity writes each bundle's manifest beside it, with the same name plus ".manifest".
            StartCoroutine(DownloadManifestCoroutine(bundleURL+".manifest", (done) => {
                if(ready != null){
                    ready(done);
                }
            }, (failed) => {
                if(error != null)
                    error(failed);
            }
            ));
        }
       
        static IEnumerator DownloadManifestCoroutine(string manifestURL, Action<RemoteBundleInfo> ready, Action<string> error = null) {

            using (WWW manifestLoader = new WWW(manifestURL)) {
                     yield return manifestLoader;

                    if (!string.IsNullOrEmpty(manifestLoader.error)) {
                        error(manifestLoader.error);
                        yield break;
                    }

                    
                    var crc = ParseCRC(manifestLoader.text);
                    var version = ParseVersion(manifestLoader.text);

                    // The CRC text keeps the space after "CRC:", which uint.Parse accepts as
                    // surrounding whitespace. The reported URL is the manifest URL with
                    // ".manifest" removed.
                    if(string.IsNullOrEmpty(crc)){
                         error("Failed to parse CRC");
                    }else{
                        ready(new RemoteBundleInfo() {
                           crc = uint.Parse(crc), 
                           url= manifestURL.Replace(".manifest", string.Empty),
                        });
                    }

                    yield return null;
                }


        }

        /// <summary>
        /// Takes the run of spaces and digits just after "CRC:", up to the first other character;
        /// for "CRC: 2718\n" it returns " 2718", and without "CRC:" it returns an empty string.
        /// </summary>
        private static string ParseCRC(string manifest){
             var result = string.Empty;
            var crcIndex =  manifest.IndexOf("CRC:");
            if(crcIndex > -1){
                crcIndex = crcIndex + 4;
            }else{
                return result;
            }
            var lastIndex = crcIndex;
            for (lastIndex = crcIndex; lastIndex < manifest.Length; lastIndex++) {
                if (manifest[lastIndex] != ' ' && !IsNumeric(manifest[lastIndex])) break;
            }
            result = manifest.Substring(crcIndex, lastIndex - crcIndex);

            return result;
        }

        /// <summary>
        /// Same scan as ParseCRC, after the 18-character "serializedVersion:" key, so
        /// "serializedVersion: 2\n" yields " 2", and no key yields an empty string.
        /// </summary>
        private static string ParseVersion(string manifest){
            var result = string.Empty;
            var startIndex =  manifest.IndexOf("serializedVersion:");
            if(startIndex > -1){
                startIndex = startIndex + 18;
            }else{
                return result;
            }
            var lastIndex = startIndex;
            for (lastIndex = startIndex; lastIndex < manifest.Length; lastIndex++) {
                if (manifest[lastIndex] != ' ' && !IsNumeric(manifest[lastIndex])) break;
            }
            result = manifest.Substring(startIndex, lastIndex - startIndex);

            return result;
        }

        /// <summary>
        /// Returns everything after the first " Hash:" up to the next newline or the end of the
        /// text, leading space included, or an empty string without " Hash:".
        /// </summary>
        private static string ParseHash(string manifest){
            var result = string.Empty;

            var startIndex =  manifest.IndexOf(" Hash:");
            if(startIndex > -1){
                startIndex = startIndex + 6;
            }else{
                return result;
            }
            var lastIndex = startIndex;
            for (lastIndex = startIndex; lastIndex < manifest.Length; lastIndex++) {
                if (manifest[lastIndex] == '\n') break;
            }
            result = manifest.Substring(startIndex, lastIndex - startIndex);

            return result;
        }

        /// <summary>
        /// Accepts only the ASCII digits 0 to 9.
        /// </summary>
        private static bool IsNumeric(char c){
            return c == '0' || c == '1' || c == '2' || c == '3' || c == '4' || c == '5' || c == '6' || c == '7' || c == '8' || c == '9' ;
        }

        static IEnumerator DownloadBundleCoroutine(UnityWebRequest wr, Action<AssetBundle> ready, Action<string> error) {
            yield return wr.Send();

            // HTTP error responses are not network errors, so both are checked.
            if (wr.isNetworkError || wr.isHttpError) {
                error(wr.error);
                yield break;
            }

            var bundle = (wr.downloadHandler as DownloadHandlerAssetBundle).assetBundle;
            if (bundle == null) {
                error("Error loading bundle, probably another bundle with same files is already loaded.");
                yield break;
            } else {
                ready(bundle);
            }

        }

//LOCAL BUNDLES
        public static Progress LoadLocalBundle(string name, Action<AssetBundle> ready, Action<string> error) {
            // The name is a path relative to StreamingAssets.
            var request = AssetBundle.LoadFromFileAsync(Application.streamingAssetsPath + "/" + name);
            StartCoroutine(LoadLocalBundleCoroutine(request, name, ready, (fail) => {
                if (error != null) error(fail);
            }));
            return new LoadFileProgress(request);
        }

        static IEnumerator LoadLocalBundleCoroutine(AssetBundleCreateRequest r, string bundleName, Action<AssetBundle> ready, Action<string> error) {
            yield return r;
            // A null bundle reports an error, and either callback may be null.
            if (r.assetBundle == null) {
                if (error != null) error("Failed to load local asset bundle");
                yield break;
            } else {
                if (ready != null) {
                    ready(r.assetBundle);
                    yield break;
                }
            }
        }


        internal static string CurrentPlatformString() {
            // Editor and player builds map to the same name, and any other platform gives
            // "unknown".
            switch (Application.platform) {
                case RuntimePlatform.OSXEditor:
                case RuntimePlatform.OSXPlayer:
                    return "macOS";
                case RuntimePlatform.IPhonePlayer:
                    return "iOS";
                case RuntimePlatform.WindowsEditor:
                case RuntimePlatform.WindowsPlayer:
                    return "StandaloneWindows";
                case RuntimePlatform.Android:
                    return "Android";
            }

            return "unknown";
        }


    }

}
