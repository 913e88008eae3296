/*
 * Tests that drive a BillboardAd through its providers. Each test builds the billboard and its
 * provider objects inactive, then sets the static fill switches, the XR flags and a profile
 * through Init or CxApi.Init. Start hands over the provider list, activates the billboard and runs
 * frames until the first outcome is logged. Assertions read the events string, in which OnAdReady
 * adds "ready " and OnAdFailed adds "failed ". They also check which objects stay active and which
 * lines reach the captured console output. The last two tests cover WaitBillboardAds, which waits
 * for billboards to report.
 */
using Admix.AdmixCore;
using LordaRel;
using LORDAVIO.Ads.Behaviours;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.XR;
using Xunit;

public class BillboardAdTests : SceneTest {
    private readonly BillboardAd billboard;

    /// <summary>
    /// Every test shares this one billboard, still inactive, so its providers can be wired before
    /// it starts.
    /// </summary>
    public BillboardAdTests() {
        billboard = Add<BillboardAd>("Billboard");
        Log(billboard.OnAdReady, "ready");
        Log(billboard.OnAdFailed, "failed");
    }

    /// <summary>
    /// The Anzu provider sits under the billboard, and its texture gets a click button on a
    /// separate object so tests can check that button's active state and scale.
    /// </summary>
    private AnzuBillboard Anzu() {
        var provider = Add<AnzuBillboard>("Anzu", billboard.gameObject);
        var button = Add<RectTransform>("Button").gameObject.AddComponent<Button>();
        provider.gameObject.AddComponent<AnzuBillboardTexture>().clickButton = button;
        return provider;
    }

    /// <summary>
    /// The placement is stored in the billboard's video or image slot by the flag, and the provider
    /// gets the same flag, so a provider and its slot always match.
    /// </summary>
    private AdMixBillboard AdMix(bool video) {
        var placement = Add<AdvirObject>("Placement", billboard.gameObject);
        if (video) billboard.adMixVideo = placement;
        else billboard.adMixImage = placement;
        var provider = Add<AdMixBillboard>("AdMix", billboard.gameObject);
        provider.video = video;
        return provider;
    }

    /// <summary>
    /// The first test expects this plane to end up parented under the provider, with scale 5 and a
    /// 180-degree turn about Y.
    /// </summary>
    private OmniVirtBillboard OmniVirtProvider() {
        var provider = Add<OmniVirtBillboard>("OmniVirt", billboard.gameObject);
        provider.renderPlane = Make("Plane");
        return provider;
    }

    /// <summary>
    /// Providers keep the order given here. After the first report, two more frames run, so a
    /// second report would also land in events and break the exact-string checks.
    /// </summary>
    private void Start(params BillboardAdProvider[] providers) {
        billboard.providers = providers;
        billboard.gameObject.SetActive(true);
        // RunUntil fails the test if nothing is logged within its frame limit.
        RunUntil(() => events != "");
        Run(2);
    }

    [Theory]
    [InlineData(true, "ready ")]
    [InlineData(false, "failed ")]
    public void OmniVirtProviderFillsTheBillboardOrHidesOnError(bool fill, string result) {
        Init(new BuildProfile { omnivirtBillboard = "1001" });
        // Dispose sets this static fill switch back to true after each test.
        OmniVirt.BillboardAd.fill = fill;
        var provider = OmniVirtProvider();
        Start(provider);
        Assert.Equal(result, events);
        Assert.Equal(fill, provider.gameObject.activeSelf);
        Assert.Equal(fill, output.ToString().Contains("Billboard filled by omnivirt"));
        var plane = provider.renderPlane.transform;
        Assert.Same(provider.transform, plane.parent);
        Assert.Equal(new Vector3(5, 5, 5), plane.localScale);
        Assert.Equal(new Vector3(0, 180, 0), plane.localEulerAngles);
        // A direct LoadAd call appends its bool result, so events ends with "True" or "False" to
        // match the fill.
        provider.LoadAd(ok => events += ok);
        Assert.EndsWith(fill.ToString(), events);
    }

    [Fact]
    public void MediationWaitsForSettingsTriesTheHighestCpmFirstPassesNoFillOnAndTakesTheFirstReport() {
        // Anzu's cpm is 12 and OmniVirt's is 8. The image AdMix provider returns 5 in a later
        // test, so the expected order is Anzu, OmniVirt, then AdMix.
        var profile = Online("cx_anzu_cpm=12 cx_omnivirt_cpm=8");
        profile.anzuAppKey = "key";
        profile.omnivirtBillboard = "1001";
        // CxApi.Init is not waited on here, so Start begins while the settings are still loading.
        CxApi.Init(profile, null);
        anzu.AnzuUnity.fill = false;
        OmniVirt.BillboardAd.fill = false;
        XRSettings.enabled = XRSettings.isDeviceActive = true;
        var omniVirt = OmniVirtProvider();
        Start(AdMix(false), omniVirt, Anzu());
        var placement = billboard.adMixImage;
        // This load failure comes after the billboard already reported ready. It must change
        // nothing: events stays "ready " and the placement stays active.
        placement.PlacementEvents.PlacementLoadFail.OnPlacementLoadFail.Invoke(placement);
        Assert.Equal("ready ", events);
        Assert.True(placement.gameObject.activeSelf);
        var log = output.ToString();
        // A lower bound of 0 requires "ANZU EMPTY" to be logged, and the upper bound puts it
        // before the AdMix fill line, so Anzu was tried first.
        Assert.InRange(log.IndexOf("ANZU EMPTY"), 0, log.IndexOf("Billboard filled by admix"));
        Assert.False(omniVirt.gameObject.activeSelf);
    }

    [Theory]
    [InlineData("", 1, 1)]
    [InlineData("cx_anzu_cpm=7", 7, 7)]
    [InlineData("cx_anzu_cpm=seven", 1, 1)]
    [InlineData("cx_anzu_cpm=7 cx_anzu_cpmlow=20 cx_anzu_cpmhigh=22", 20, 22)]
    [InlineData("cx_anzu_cpm=7 cx_anzu_cpmlow=20 cx_anzu_cpmhigh=20", 7, 7)]
    public void CpmIsTheDefaultOrTheSettingOrADrawWhenHighIsAboveLow(string variables, int min, int max) {
        var profile = Online(variables);
        profile.anzuAppKey = "key";
        Init(profile);
        // Init is called on the provider directly, without Start, and returns its cpm.
        Assert.InRange(Anzu().Init(billboard), min, max);
    }

    [Fact]
    public void ProvidersThatCannotServeAreLeftOutAndNoneLeftRaisesOnAdFailed() {
        // The empty profile has neither an Anzu key nor an OmniVirt id, and allowVideo is not set,
        // so none of the three providers can serve.
        Init(new BuildProfile());
        var video = AdMix(true);
        Start(Anzu(), OmniVirtProvider(), video);
        Assert.Equal("failed ", events);
        Assert.False(video.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(false, 1f)]
    [InlineData(true, 0.7f)]
    public void AnzuPlaysAndShowsItsClickButtonScaledForVR(bool vr, float scale) {
        Init(new BuildProfile { anzuAppKey = "key" });
        XRSettings.enabled = XRSettings.isDeviceActive = vr;
        // With allowVideo and allowInteraction both on, the scene name "Lobby" becomes the channel
        // "LobbyVI". In the no-fill test both are off and the name stays "Lobby".
        SceneManager.GetActiveScene().name = "Lobby";
        billboard.placementTag = "hall";
        billboard.allowVideo = billboard.allowInteraction = true;
        var provider = Anzu();
        var texture = provider.GetComponent<AnzuBillboardTexture>();
        Start(provider);
        Assert.Equal("ready ", events);
        Assert.Equal("LobbyVI", texture.channelName);
        Assert.Equal("hall", texture.channelTags);
        Assert.True(texture.clickButton.gameObject.activeSelf);
        Assert.Equal(new Vector3(scale, scale, scale), texture.clickButton.transform.localScale);
        Assert.True(provider.IsInteractable());
        texture.OnClick();
        Assert.Contains("anzu: ad LobbyVI opened", output.ToString());
    }

    [Fact]
    public void AnzuWithoutFillReportsFalseOnceAndHides() {
        Init(new BuildProfile { anzuAppKey = "key" });
        SceneManager.GetActiveScene().name = "Lobby";
        anzu.AnzuUnity.fill = false;
        var provider = Anzu();
        var texture = provider.GetComponent<AnzuBillboardTexture>();
        Start(provider);
        // The fallback timeout is raised by hand after the no-fill report, yet events still holds
        // a single "failed ".
        texture.OnFallbackTimeoutEvent();
        Assert.Equal("failed ", events);
        Assert.False(provider.gameObject.activeSelf);
        Assert.Equal("Lobby", texture.channelName);
        Assert.False(texture.clickButton.gameObject.activeSelf);
        Assert.False(provider.IsInteractable());
    }

    [Theory]
    [InlineData(false, false, 5)]
    [InlineData(true, true, 10)]
    public void AdMixVideoTakesTheVideoPlacementOnlyWhenVideoIsAllowed(bool video, bool allowVideo, int cpm) {
        Init(new BuildProfile());
        billboard.allowVideo = allowVideo;
        var provider = AdMix(video);
        Assert.Equal(cpm, provider.Init(billboard));
        Assert.Equal(cpm > 0, provider.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(false, true, true, "ready ")]
    [InlineData(false, false, true, "failed ")]
    [InlineData(true, false, true, "failed ")]
    [InlineData(true, true, false, "failed ")]
    public void AdMixLoadsOnlyWhenVRAndSwitchingDisagreeAndAFailureHidesThePlacement(bool vr, bool deviceActive, bool fill, string result) {
        Init(new BuildProfile());
        XRSettings.enabled = vr;
        XRSettings.isDeviceActive = deviceActive;
        AdvirObject.fill = fill;
        Start(AdMix(false));
        Assert.Equal(result, events);
        Assert.Equal(result == "ready ", billboard.adMixImage.gameObject.activeSelf);
    }

    [Theory]
    [InlineData("10x", -1)]
    [InlineData("1001", 3)]
    public void OmniVirtNeedsANumericId(string id, int cpm) {
        Init(new BuildProfile { omnivirtBillboard = id });
        Assert.Equal(cpm, OmniVirtProvider().Init(billboard));
    }

    [Fact]
    public void WaitBillboardAdsIsReadyOnceEveryBillboardInTheSceneReported() {
        Init(new BuildProfile { anzuAppKey = "key" });
        // This extra billboard has no providers and its events are not logged, but it is in the
        // scene alongside the main one.
        Add<BillboardAd>("Empty").gameObject.SetActive(true);
        billboard.providers = new BillboardAdProvider[] { Anzu() };
        billboard.gameObject.SetActive(true);
        var wait = Add<WaitBillboardAds>("Wait");
        Log(wait.OnStart, "start");
        Log(wait.OnReady, "all");
        wait.gameObject.SetActive(true);
        // After one frame only OnStart has fired. Three more frames let Anzu report ready, and
        // then OnReady follows.
        Run(1);
        Assert.Equal("start ", events);
        Run(3);
        Assert.Equal("start ready all ", events);
    }

    [Fact]
    public void WaitBillboardAdsTimesOutOnAListedBillboardThatNeverReports() {
        var wait = Add<WaitBillboardAds>("Wait");
        // This billboard is listed but never activated, so it never reports. With timeOut 1, five
        // frames of 0.1 s (0.5 s) fire nothing, but by fifteen frames (1.5 s) OnReady has fired.
        wait.billboards = new[] { billboard };
        wait.timeOut = 1;
        Log(wait.OnReady, "all");
        wait.gameObject.SetActive(true);
        Run(5);
        Assert.Equal("", events);
        Run(10);
        Assert.Equal("all ", events);
    }
}
