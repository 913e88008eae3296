/*
 * Tests for CornerAd against the ad network fill switch. Corner builds one with its load,
 * complete, show and fail events logged, activates it and runs three frames. Assertions compare
 * the logged event order, the lines the network prints and the layout ad state read from cxAds.
 */
using LORDAVIO.Ads.API;
using LORDAVIO.Ads.Behaviours;
using Xunit;

public class CornerAdTests : SceneTest {
    private CornerAd Corner(bool loadOnStart) {
        var corner = Add<CornerAd>("Corner");
        corner.loadOnStart = loadOnStart;
        Log(corner.OnLoad, "load");
        Log(corner.OnLoadComplete, "complete");
        Log(corner.OnShow, "show");
        Log(corner.OnFail, "fail");
        corner.gameObject.SetActive(true);
        Run(3);
        return corner;
    }

    [Fact]
    public void CornerAdLoadsAndShowsOnStartAndClosesWhenDestroyed() {
        Corner(true);
        Assert.Equal("load complete show ", events);
        Assert.Contains("AdNetwork: show CornerAd", output.ToString());
        // A second corner finds the ad already loaded, so it logs complete and show without a new
        // load. Destroying it closes the ad and returns the state to NoAd.
        var loaded = Corner(true);
        Assert.Equal("load complete show complete show ", events);
        UnityEngine.Object.Destroy(loaded.gameObject);
        Assert.Contains("AdNetwork: close CornerAd", output.ToString());
        Assert.Equal(AdState.NoAd, cxAds.GetLayoutAdState(LayoutAdType.CornerAd));
    }

    [Fact]
    public void ShowWhileLoadingWaitsAndAfterCloseTheNextShowLoadsAgain() {
        // With the ad preloaded and loadOnStart off, the corner only logs show. After CloseAd, the
        // next ShowAd loads again.
        cxAds.PreloadLayoutAd(LayoutAdType.CornerAd);
        var corner = Corner(false);
        Assert.Equal("show ", events);
        corner.CloseAd();
        corner.ShowAd();
        Run(3);
        Assert.Equal("show load complete show ", events);
    }

    [Fact]
    public void WithoutFillTheCornerAdFails() {
        AdNetwork.fill = false;
        Corner(true);
        Assert.Equal("load fail ", events);
    }
}
