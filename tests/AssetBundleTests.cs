/*
 * Tests for cxAssetBundles loading remote and local bundles and bundle info. The callbacks write
 * into result, and Wait runs frames until one of them has, so each test asserts on the text of the
 * success or the error.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using LordaRel;
using LORDAVIO.AssetBundles.API;
using UnityEngine;
using Xunit;

public class AssetBundleTests : SceneTest {
    private string result;

    private void Loaded(AssetBundle bundle) { result = "bundle " + bundle.name; }
    private void Failed(string error) { result = error; }

    private void Wait() {
        RunUntil(() => result != null);
    }

    [Fact]
    public void ARemoteBundleByNameIsCachedWithItsVersionUntilTheCacheIsCleared() {
        Url("level1", "bundle bytes");
        // The server URL is the test folder as a file URI, so the bundle that Url wrote above is
        // fetched from disk.
        Init(new BuildProfile { assetBundleServerURL = new System.Uri(folder + "/").AbsoluteUri, cacheWithVersion = 2 });
        Assert.False(cxAssetBundles.IsBundleCached("level1"));
        var progress = cxAssetBundles.LoadRemoteBundle("level1", Loaded, Failed);
        Wait();
        Assert.Equal("bundle level1", result);
        Assert.Equal(1, progress.GetProgress());
        Assert.True(cxAssetBundles.IsBundleCached("level1"));
        cxAssetBundles.ClearCache();
        Assert.False(cxAssetBundles.IsBundleCached("level1"));
    }

    [Theory]
    [InlineData("http://127.0.0.1:{0}/level1", "bundle level1")]
    [InlineData("http://127.0.0.1:{0}/missing", "HTTP/1.1 404")]
    [InlineData("http://127.0.0.1:9/level1", "Connection refused")]
    public void ARemoteBundleByFullURLLoadsAndAnHTTPErrorOrNoAnswerReportsTheError(string url, string expected) {
        // Binding to port 0 and then stopping lets the system pick a free port, which the
        // HttpListener then takes.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        var port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        using (var server = new HttpListener()) {
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            // The server answers a single request: 200 for /level1 and 404 otherwise, with the
            // same three bytes as the body. The case on port 9 never reaches it.
            Task.Run(async () => {
                var context = await server.GetContextAsync();
                context.Response.StatusCode = context.Request.Url.AbsolutePath == "/level1" ? 200 : 404;
                context.Response.OutputStream.Write(new byte[] { 1, 2, 3 });
                context.Response.Close();
            });
            Init(new BuildProfile { assetBundleServerURL = "unused/" });
            cxAssetBundles.LoadRemoteBundle(string.Format(url, port), Loaded, Failed);
            Wait();
        }
        Assert.StartsWith(expected, result);
    }

    [Theory]
    [InlineData("ManifestFileVersion: 0\nCRC: 2718\nHashes:\n  AssetFileHash:\n    serializedVersion: 2\n", "crc 2718")]
    [InlineData("ManifestFileVersion: 0\nHashes:\n  AssetFileHash:\n    serializedVersion: 2\n", "Failed to parse CRC")]
    public void TheBundleInfoCarriesTheCrcFromTheManifest(string manifest, string expected) {
        Url("level1.manifest", manifest);
        var url = Url("level1", "");
        Init(new BuildProfile());
        // The callback reports the URL itself if info.url differs, so a wrong URL shows up in the
        // failed assertion.
        cxAssetBundles.LoadRemoteBundleInfo(url, info => result = info.url == url ? "crc " + info.crc : info.url, Failed);
        Wait();
        Assert.Equal(expected, result);
    }

    [Theory]
    [InlineData("level1", "bundle level1")]
    [InlineData("missing", "Failed to load local asset bundle")]
    public void ALocalBundleLoadsFromStreamingAssets(string name, string expected) {
        Url("level1", "bundle bytes");
        // Local bundles are read from streamingAssetsPath, here the folder Url wrote into.
        // Progress is expected to be 1 even for the missing bundle.
        Application.streamingAssetsPath = folder;
        var progress = cxAssetBundles.LoadLocalBundle(name, Loaded, Failed);
        Wait();
        Assert.Equal(expected, result);
        Assert.Equal(1, progress.GetProgress());
    }
}
