// Stand-in for the Unity engine's downloads, asset bundles and cache (not Unity itself): http(s)
// through HttpClient, file:// from disk. No answer is a network error; an HTTP error status is not.
// A bundle is only named, not unpacked, and the CRC is not checked.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {
    internal sealed class Download {
        private static readonly HttpClient client = new HttpClient();
        private readonly Task task;
        internal byte[] data;
        internal string error;
        internal bool networkError;

        internal Download(string url, Dictionary<string, string> headers, Action succeeded) {
            task = Task.Run(() => Fetch(url, headers, succeeded));
        }

        internal bool isDone { get { return task.IsCompleted; } }

        private void Fetch(string url, Dictionary<string, string> headers, Action succeeded) {
            try {
                var uri = new Uri(url);
                if (uri.IsFile) {
                    data = File.ReadAllBytes(uri.LocalPath);
                } else {
                    var request = new HttpRequestMessage(HttpMethod.Get, uri);
                    foreach (var h in headers) request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    using (var response = client.Send(request)) {
                        data = response.Content.ReadAsByteArrayAsync().Result;
                        if (!response.IsSuccessStatusCode) error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
                if (error == null && succeeded != null) succeeded();
            } catch (Exception e) {
                networkError = true;
                error = e.Message;
            }
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable {
        private readonly Download download;

        public WWW(string url) { download = new Download(url, new Dictionary<string, string>(), null); }

        public bool isDone { get { return download.isDone; } }
        public override bool keepWaiting { get { return !isDone; } }
        public string error { get { return isDone ? download.error : null; } }
        public string text { get { return isDone && download.data != null ? Encoding.UTF8.GetString(download.data) : ""; } }

        public void Dispose() { }
    }

    public class AssetBundle : Object {
        public static AssetBundleCreateRequest LoadFromFileAsync(string path) {
            var file = new FileInfo(path);
            return new AssetBundleCreateRequest(file.Exists && file.Length > 0 ? new AssetBundle { name = file.Name } : null);
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation {
        internal AssetBundleCreateRequest(AssetBundle bundle) : base(() => true) { assetBundle = bundle; }

        public AssetBundle assetBundle { get; private set; }
    }

    /// <summary>
    /// The cache lives only in memory and is lost when the program ends, while Unity keeps cached
    /// bundles on disk across runs.
    /// </summary>
    public static class Caching {
        private static readonly HashSet<string> cached = new HashSet<string>();

        internal static void Record(string url, uint version) {
            lock (cached) cached.Add(version + " " + url);
        }

        public static bool IsVersionCached(string url, int version) {
            lock (cached) return cached.Contains(version + " " + url);
        }

        public static bool ClearCache() {
            lock (cached) cached.Clear();
            return true;
        }
    }
}

namespace UnityEngine.Networking {
    public class UnityWebRequest {
        private readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        private readonly string url;
        private readonly uint version;
        internal Download download;

        internal UnityWebRequest(string url, uint version) {
            this.url = url;
            this.version = version;
            downloadHandler = new DownloadHandlerAssetBundle(this, Path.GetFileName(new Uri(url).AbsolutePath));
        }

        public DownloadHandlerAssetBundle downloadHandler { get; private set; }
        public bool isNetworkError { get { return isDone && download.networkError; } }
        public bool isHttpError { get { return isDone && !download.networkError && download.error != null; } }
        public string error { get { return isDone ? download.error : null; } }
        /// <summary>
        /// Jumps from 0 to 1 when the download completes, with none of the values in between that
        /// Unity reports.
        /// </summary>
        public float downloadProgress { get { return isDone ? 1 : 0; } }
        internal bool isDone { get { return download != null && download.isDone; } }

        public void SetRequestHeader(string name, string value) { headers[name] = value; }

        public UnityWebRequestAsyncOperation Send() {
            download = new Download(url, headers, version > 0 ? () => Caching.Record(url, version) : (Action)null);
            return new UnityWebRequestAsyncOperation(this);
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) : base(() => request.isDone) { }
    }

    public static class UnityWebRequestAssetBundle {
        public static UnityWebRequest GetAssetBundle(string uri, uint crc) { return new UnityWebRequest(uri, 0); }
        public static UnityWebRequest GetAssetBundle(string uri, uint version, uint crc) { return new UnityWebRequest(uri, version); }
    }

    public class DownloadHandlerAssetBundle {
        private readonly UnityWebRequest request;
        private readonly AssetBundle bundle;

        internal DownloadHandlerAssetBundle(UnityWebRequest request, string name) {
            this.request = request;
            bundle = new AssetBundle { name = name };
        }

        public AssetBundle assetBundle {
            get { return request.isDone && request.error == null && request.download.data.Length > 0 ? bundle : null; }
        }
    }
}
