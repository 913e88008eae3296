/*
 * Tests for the CheckBase family. Check adds an inactive check that appends "T" or "F" to results
 * on each OnActivation, and Activate switches it on, runs frames and returns the results so far.
 * Because results builds up over the whole test, each assertion shows the full history of answers,
 * so "TF" means true and then false. Session, settings, build flag, ad and play service checks
 * depend on what Init was given. Countdown, player prefs, binding value, is-active and back button
 * checks follow frames, stored values and key input.
 */
using LordaRel;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Prefs = LordaRel.PlayerPrefsCheck;

public class CheckTests : SceneTest {
    private string results = "";

    private T Check<T>() where T : CheckBase, new() {
        var check = Add<T>(typeof(T).Name);
        check.OnActivation.AddListener(active => results += active ? "T" : "F");
        return check;
    }

    /// <summary>
    /// SetActive(true) on an already active object does nothing, so a repeat Activate only runs
    /// more frames. A new letter appears only when the check's answer changes.
    /// </summary>
    private string Activate(CheckBase check, int frames = 1, float deltaTime = 0.1f) {
        check.gameObject.SetActive(true);
        Run(frames, deltaTime);
        return results;
    }

    [Fact]
    public void FirstSessionCheckAnswersOnceInitIsDone() {
        var check = Check<IsFirstSessionCheck>();
        CxApi.Init(Online(""), null);
        // Before init is done the check gives no answer at all, not "F".
        Assert.Equal("", Activate(check));
        RunUntil(CxApi.IsInitDone);
        Run(1);
        Assert.Equal("T", results);
    }

    [Fact]
    public void LaterAndUpdateSessionsAreToldApartByTheStoredVersion() {
        var check = Check<IsUpdateSessionCheck>();
        Init(new BuildProfile());
        // A second init at the same version is a later session: neither first nor update.
        Init(new BuildProfile());
        Assert.False(CxApi.IsFirstSession());
        Assert.False(CxApi.IsUpdateSession());
        // A new version makes the next init an update session. One more init at that version ends
        // it, so the check turns F.
        Application.version = "1.1";
        Init(new BuildProfile());
        Assert.False(CxApi.IsFirstSession());
        Assert.Equal("T", Activate(check));
        Init(new BuildProfile());
        Assert.Equal("TF", Activate(check));
    }

    [Fact]
    public void OnlineSettingsGiveVariablesAndAStartMessage() {
        var check = Check<DidShowStartMessageCheck>();
        Init(Online("cx_level=3", "<start_message>Welcome</start_message>"));
        // A variable present in the settings overrides the default, and a missing one returns the
        // given default "1".
        Assert.Equal("3", CxApi.Settings.GetVariable("cx_level", "1"));
        Assert.Equal("1", CxApi.Settings.GetVariable("cx_other", "1"));
        Assert.Contains("Welcome", output.ToString());
        Assert.Equal("T", Activate(check));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void WithSettingsOffOrNoAnswerInitEndsWithTheDefaults(bool online) {
        var check = Check<DidShowStartMessageCheck>();
        var profile = Online("cx_level=3", "<start_message>Welcome</start_message>");
        profile.onlineSettings = online;
        // With settings on, this address serves no settings file, so init must still finish and
        // fall back to the defaults.
        profile.onlineSettingsURL = online ? "http://127.0.0.1:9/settings.xml" : profile.onlineSettingsURL;
        Init(profile);
        Assert.Equal("1", CxApi.Settings.GetVariable("cx_level", "1"));
        Assert.Equal("F", Activate(check));
    }

    [Fact]
    public void BuildFlagCheckReadsTheProfileFlags() {
        Init(new BuildProfile { buildFlags = new[] { "beta" } });
        var check = Check<BuildFlagCheck>();
        check.buildFlagName = "beta";
        Assert.Equal("T", Activate(check));
        // A flag absent from buildFlags reads false.
        Assert.False(CxApi.Settings.HasBuildFlag("demo"));
    }

    [Theory]
    [InlineData(true, "FFTT")]
    [InlineData(false, "FF")]
    public void CachedAdChecksFollowTheAdNetworkFill(bool fill, string expected) {
        AdNetwork.fill = fill;
        Init(new BuildProfile());
        var ad = Check<AdCachedCheck>();
        ad.gameObject.SetActive(true);
        Assert.Equal(expected, Activate(Check<RewardedVideoCachedCheck>(), 3));
    }

    [Theory]
    [InlineData(true, "TT")]
    [InlineData(false, "FF")]
    public void PlayServiceChecksFollowTheServiceGivenToInit(bool given, string expected) {
        Init(new BuildProfile(), given ? new PlayService() : null);
        Check<PlayServiceAvailableCheck>().gameObject.SetActive(true);
        Assert.Equal(expected, Activate(Check<PlayServiceSignedInCheck>()));
    }

    [Fact]
    public void CountdownTurnsTrueAtZeroAndBindsTheRemainingTime() {
        var check = Check<TimeCountdownCheck>();
        check.timeCountdown = 61.5f;
        var text = Add<Text>("Text");
        var whole = Add<ValueReceiver>("Int");
        var exact = Add<ValueReceiver>("Float");
        check.bindTimeString = text.gameObject;
        check.bindTimeInt = whole.gameObject;
        check.bindTimeFloat = exact.gameObject;
        // Two one-second frames show 1:00, and one more shows 0:59, with whole seconds 59 and
        // exact time 59.5.
        Assert.Equal("F", Activate(check, 2, 1));
        Assert.Equal("1:00", text.text);
        Run(1, 1);
        Assert.Equal("0:59", text.text);
        Assert.Equal(59, whole.intValue);
        Assert.Equal(59.5, exact.floatVal, 3);
        // Sixty further seconds still leave F, and the answer turns T on the next frame.
        Run(60, 1);
        Assert.Equal("F", results);
        Run(1, 1);
        Assert.Equal("FT", results);
    }

    [Fact]
    public void CountdownLoopsStopsWithoutAJumpAndTakesAddedTime() {
        var check = Check<TimeCountdownCheck>();
        check.timeCountdown = 2.5f;
        check.loop = true;
        // With loop on, the 2.5 s count answers T on reaching zero. The next frame restarts it,
        // giving F with 1.5 s left.
        Assert.Equal("FT", Activate(check, 5, 1));
        Run(1, 1);
        Assert.Equal("FTF", results);
        Assert.Equal(1.5, check.GetRemainingTime(), 3);
        // While stopped, five frames take no time off, so one frame after restarting leaves 0.5.
        check.StopClock();
        Run(5, 1);
        check.StartClock();
        Run(1, 1);
        Assert.Equal(0.5, check.GetRemainingTime(), 3);
        // AddTime adds to the remaining time: 0.5 + 4 + 1.5 = 6. ResetClock restores the full 2.5.
        check.AddTime(4);
        check.AddTime(1.5f);
        Assert.Equal(6, check.GetRemainingTime(), 3);
        check.ResetClock();
        Assert.Equal(2.5, check.GetRemainingTime(), 3);
    }

    [Fact]
    public void PlayerPrefsCheckFollowsTheStoredValueThroughEachComparison() {
        PlayerPrefs.SetInt("coins", 5);
        var check = Check<PlayerPrefsCheck>();
        check.key = "coins";
        check.compareInt = 5;
        // Stored 5 against compareInt 5 with the default comparison answers T, and storing 6 turns
        // it F.
        Assert.Equal("T", Activate(check));
        PlayerPrefs.SetInt("coins", 6);
        Assert.Equal("TF", Activate(check));
        // The check re-evaluates as the settings change. 6 > 5 is T and 6 < 5 is F. Float 4.5 < 5
        // is T and 4.5 == 5 is F. "150" contains "5" is T and "150" equals "5" is F.
        check.numericType = Prefs.NumericCompareType.GreaterThen;
        Assert.Equal("TFT", Activate(check));
        check.numericType = Prefs.NumericCompareType.SmallerThen;
        Assert.Equal("TFTF", Activate(check));
        check.valueType = Prefs.ValueType.FloatValue;
        check.compareFloat = 5;
        PlayerPrefs.SetFloat("coins", 4.5f);
        Assert.Equal("TFTFT", Activate(check));
        check.numericType = Prefs.NumericCompareType.Equals;
        Assert.Equal("TFTFTF", Activate(check));
        check.valueType = Prefs.ValueType.StringValue;
        check.compareString = "5";
        PlayerPrefs.SetString("coins", "150");
        check.stringType = Prefs.StringCompareType.Contains;
        Assert.Equal("TFTFTFT", Activate(check));
        check.stringType = Prefs.StringCompareType.Equals;
        Assert.Equal("TFTFTFTF", Activate(check));
    }

    [Fact]
    public void BindingValueCheckComparesValuesOnceTheyArriveThroughBindings() {
        var check = Check<BindingValueCheck>();
        check.numericType = BindingValueCheck.NumericCompareType.GreaterThen;
        check.compareInt = 3;
        // No value has arrived through a binding yet, so the check stays silent.
        Assert.Equal("", Activate(check));
        // 4 > 3 answers T, then 3 > 3 answers F. After switching to string comparison, "gold"
        // contains "ol" answers T.
        BindingUtil.UpdateBindValue(4, check.gameObject);
        Run(1);
        BindingUtil.UpdateBindValue(3, check.gameObject);
        Assert.Equal("TF", Activate(check));
        check.valueType = BindingValueCheck.ValueType.StringValue;
        check.stringType = BindingValueCheck.StringCompareType.Contains;
        check.compareString = "ol";
        BindingUtil.UpdateBindValue("gold", check.gameObject);
        Assert.Equal("TFT", Activate(check));
    }

    [Fact]
    public void IsActiveAndBackButtonChecksFollowTheObjectAndTheEscapeKey() {
        var target = Make("Target");
        var active = Check<IsActiveCheck>();
        active.objectToCheck = target;
        Assert.Equal("F", Activate(active));
        target.SetActive(true);
        Assert.Equal("FT", Activate(active));
        // The back button check adds F on activation, T on the frame Escape is held, and F again
        // once it is released.
        Activate(Check<BackButtonCheck>());
        Input.SetKey(KeyCode.Escape, true);
        Run(1);
        Input.SetKey(KeyCode.Escape, false);
        Run(2);
        Assert.Equal("FTFTF", results);
    }
}
