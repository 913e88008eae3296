/*
 * Tests for AppUpdateChecker: each builds a profile whose version list is served as a file,
 * records the checker's events as space-separated names in events, and runs frames until the check
 * completes or fails. The status cases depend on the stub's defaults of version 1.0 and the
 * LinuxPlayer platform.
 */
using System.IO;
using LORDAVIO.AppUpdates.Behaviours;
using Xunit;

public class AppUpdateTests : SceneTest {
    private AppUpdateChecker Checker(LordaRel.BuildProfile profile) {
        Init(profile);
        var checker = Add<AppUpdateChecker>("Updates");
        checker.checkInterval = 0;
        Log(checker.OnCheck, "check");
        Log(checker.OnCompleted, "completed");
        Log(checker.OnUpToDate, "latest");
        Log(checker.OnUpdateAvailable, "available");
        Log(checker.OnUpdateRequired, "required");
        Log(checker.OnFailed, "failed");
        checker.gameObject.SetActive(true);
        RunUntil(() => events.Contains("completed") || events.Contains("failed"));
        return checker;
    }

    private LordaRel.BuildProfile Versions(string attributes) {
        return Online("", "<versions><version store_url=\"https://store.example/app\" " + attributes + "/></versions>");
    }

    [Fact]
    public void AnUpdateIsAvailableAndTheStorePageOpens() {
        var checker = Checker(Versions("version=\"1.2.0\""));
        Assert.Equal("check completed available ", events);
        checker.OpenStorePage();
        Assert.Contains("OpenURL https://store.example/app", output.ToString());
    }

    /// <summary>
    /// The first case matches the stub's version 1.0. An entry for another profile, or for android,
    /// which differs from the stub's LinuxPlayer, gives completed with no status after it.
    /// </summary>
    [Theory]
    [InlineData("version=\"1.0\"", "latest ")]
    [InlineData("version=\"1.2.0\" min_version=\"1.1.0\"", "required ")]
    [InlineData("version=\"1.2.0\" profile=\"main\"", "available ")]
    [InlineData("version=\"1.2.0\" profile=\"other\"", "")]
    [InlineData("version=\"1.2.0\" platform=\"android\"", "")]
    public void EachMatchingVersionEntrySetsTheStatus(string attributes, string status) {
        Checker(Versions(attributes));
        Assert.Equal("check completed " + status, events);
    }

    [Fact]
    public void ASecondCheckWithinTheIntervalAnswersWithoutADownload() {
        var checker = Checker(Versions("version=\"1.2.0\""));
        checker.checkInterval = 720;
        // With the settings file gone, the unforced check below must still answer at once, without
        // running frames, from the earlier result. The forced check then has nothing to download
        // and fails.
        File.Delete(Path.Combine(folder, "settings.xml"));
        checker.CheckForUpdates();
        Assert.Equal("check completed available check completed available ", events);
        checker.CheckForUpdates(true);
        RunUntil(() => events.EndsWith("available check failed "));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void WithSettingsOffOrNoAnswerTheCheckFails(bool online) {
        var profile = Versions("version=\"1.2.0\"");
        profile.onlineSettings = online;
        // Either the settings are off, or they point at a loopback port where no server answers.
        profile.onlineSettingsURL = online ? "http://127.0.0.1:9/settings.xml" : profile.onlineSettingsURL;
        Checker(profile);
        Assert.Equal("check failed ", events);
    }

    [Fact]
    public void AFileThatIsNotSettingsFailsTheCheck() {
        var profile = Versions("version=\"1.2.0\"");
        profile.onlineSettingsURL = Url("other.xml", "<other/>");
        Checker(profile);
        Assert.Equal("check failed ", events);
    }
}
