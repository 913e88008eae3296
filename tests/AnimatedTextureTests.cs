/*
 * Tests for ads built on the anzu stub: components that mirror playback events into sliders, the
 * camera background and a camera zoom, and a click handler that interacts at once or after a
 * spinner fills. Each test builds objects with Add and activates them, then drives frames with Run
 * and the mouse through the stub Input.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AnimatedTextureTests : SceneTest {
    private readonly Camera camera;

    /// <summary>
    /// The camera sits 10 units in front of the origin, where each ad is placed. The zoom
    /// assertions compare against this starting z of -10.
    /// </summary>
    public AnimatedTextureTests() {
        camera = Add<Camera>("Camera");
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.gameObject.SetActive(true);
    }

    // An ad at the origin; the canvas starts at (10, 10), so the zoom rect is moved by (-10, -10).
    private AnimatedTextureCommonEvents CommonEventsAd(Rect zoom) {
        var ad = Add<AnimatedTextureCommonEvents>("Ad");
        ad.gameObject.AddComponent<MeshFilter>();
        ad.gameObject.AddComponent<Renderer>();
        ad.progressSlider = Add<Slider>("Progress");
        ad.impressionSlider = Add<Slider>("Impression");
        var canvas = Add<RectTransform>("Canvas");
        canvas.rect = new Rect(10, 10, 100, 100);
        ad.canvas = canvas.gameObject.AddComponent<Canvas>();
        var zoomArea = Add<RectTransform>("ZoomArea");
        zoomArea.rect = zoom;
        ad.zoomArea = zoomArea.gameObject;
        ad.playbackBackground = new Color(0, 1, 0, 1);
        ad.errorBackground = new Color(1, 0, 0, 1);
        ad.emptyBackground = new Color(0, 0, 1, 1);
        ad.fallbackBackground = new Color(1, 1, 0, 1);
        ad.gameObject.SetActive(true);
        return ad;
    }

    [Fact]
    public void CommonEventsFollowPlaybackFadeTheBackgroundAndZoomTowardTheAd() {
        var ad = CommonEventsAd(new Rect(8, 8, 4, 4));
        Run(20);
        Assert.False(ad.GetComponent<Renderer>().enabled);
        Assert.True(ad.impressionSlider.gameObject.activeSelf);
        // The stub's first LateUpdate only requests the ad, so playback counts from the second
        // frame on. The 0.18 to 0.2 band fits about 19 frames of 0.1 s out of the ten-second ad.
        Assert.InRange(ad.impressionSlider.value, 0.18f, 0.2f);
        Assert.InRange(ad.progressSlider.value, 0.18f, 0.2f);
        Assert.Equal(ad.playbackBackground, camera.backgroundColor);
        Assert.InRange(camera.transform.localPosition.z, -4.4f, -4.2f);
        ad.OnPlaybackError();
        Run(11);
        Assert.Equal(ad.errorBackground, camera.backgroundColor);
    }

    [Fact]
    public void CommonEventsStopZoomingOnceTheAdIsNotInsideTheZoomArea() {
        var ad = CommonEventsAd(new Rect(9.6f, 9.6f, 0.8f, 0.8f));
        Run(5);
        Assert.Equal(-10, camera.transform.localPosition.z);
        ad.OnFallbackTimeoutEvent();
        Run(11);
        Assert.Equal(ad.fallbackBackground, camera.backgroundColor);
    }

    [Fact]
    public void CommonEventsOfAnEmptyPlacementHideTheImpressionSlider() {
        // With fill off, the stub's first LateUpdate reports an empty placement instead of
        // starting playback, so no progress or impression events follow.
        anzu.AnzuUnity.fill = false;
        var ad = CommonEventsAd(new Rect(8, 8, 4, 4));
        Run(12);
        Assert.False(ad.impressionSlider.gameObject.activeSelf);
        Assert.Equal(ad.emptyBackground, camera.backgroundColor);
        Assert.Equal(-10, camera.transform.localPosition.z);
    }

    private InteractWhenClicked ClickableAd(float clickDuration, bool spinnerWaitForButtonUp) {
        var ad = Add<anzu.AnimatedTexture>("Ad");
        ad.allowsInteractive = true;
        ad.gameObject.AddComponent<Collider>();
        var click = ad.gameObject.AddComponent<InteractWhenClicked>();
        click.clickDuration = clickDuration;
        click.spinnerWaitForButtonUp = spinnerWaitForButtonUp;
        click.clickSpinner = Add<Image>("Spinner").gameObject;
        ad.gameObject.SetActive(true);
        // One frame lets the stub's LateUpdate request the ad. With fill on, the ad is then
        // playing, and with allowsInteractive set, IsClickable is true before any click.
        Run(1);
        return click;
    }

    private void Mouse(bool pressed, float x = 0) {
        Input.mousePosition = new Vector3(x, 0, 0);
        // The press goes into Input's next-frame set, so the Run(1) below is the one frame in
        // which GetMouseButtonDown or GetMouseButtonUp reports it.
        Input.SetMouseButton(0, pressed);
        Run(1);
    }

    private int Clicks() {
        return Regex.Matches(output.ToString(), "You clicked the ad").Count;
    }

    [Fact]
    public void AClickOnTheAdInteractsAtOnce() {
        ClickableAd(0, false);
        // A press at x = 3 is expected to miss the ad at the origin, so only the second press, at
        // x = 0, counts.
        Mouse(true, 3);
        Assert.Equal(0, Clicks());
        Mouse(true);
        Assert.Equal(1, Clicks());
    }

    [Fact]
    public void HoldingFillsTheSpinnerAndInteractsWhenItIsFull() {
        var click = ClickableAd(1, false);
        var spinner = click.clickSpinner;
        Mouse(true);
        Run(4);
        Assert.True(spinner.activeSelf);
        // The band around 0.4 expects the spinner to fill in proportion to holding time over the
        // one-second clickDuration.
        Assert.InRange(spinner.GetComponent<Image>().fillAmount, 0.35f, 0.45f);
        Run(8);
        Assert.Equal(1, Clicks());
        Assert.False(spinner.activeSelf);
    }

    [Fact]
    public void ReleasingEarlyOrMovingOffCancelsAndHidesTheSpinner() {
        var spinner = ClickableAd(1, false).clickSpinner;
        Mouse(true);
        Run(3);
        Mouse(false);
        Assert.False(spinner.activeSelf);
        Mouse(true);
        Run(3);
        Input.mousePosition = new Vector3(3, 0, 0);
        Run(1);
        Assert.False(spinner.activeSelf);
        Run(10);
        Assert.Equal(0, Clicks());
    }

    [Fact]
    public void WithSpinnerWaitForButtonUpTheFullSpinnerInteractsOnRelease() {
        var spinner = ClickableAd(0.5f, true).clickSpinner;
        Mouse(true);
        Run(8);
        Assert.Equal(0, Clicks());
        // With spinnerWaitForButtonUp set, the spinner stays full while the button is held, and
        // the interaction waits for the release frame.
        Assert.Equal(1, spinner.GetComponent<Image>().fillAmount);
        Mouse(false);
        Assert.Equal(1, Clicks());
        Assert.False(spinner.activeSelf);
    }
}
