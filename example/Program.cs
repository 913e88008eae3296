// The start: does the engine's part for one scene. It builds a billboard with three providers, a
// WaitBillboardAds, a corner ad and an update check, runs frames until they are done and prints
// every event. Each argument switches a stand-in's fill off: anzu, admix, omnivirt or adnetwork.
using System;
using System.IO;
using System.Linq;
using Admix.AdmixCore;
using LordaRel;
using LORDAVIO.Ads.Behaviours;
using LORDAVIO.AppUpdates.Behaviours;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.XR;

static class Program {
    static void Main(string[] args) {
        anzu.AnzuUnity.fill = !args.Contains("anzu");
        AdvirObject.fill = !args.Contains("admix");
        OmniVirt.BillboardAd.fill = !args.Contains("omnivirt");
        AdNetwork.fill = !args.Contains("adnetwork");

        // Set before CxApi.Init, which stores this version for the session and compares it with
        // the stored one to decide IsUpdateSession.
        Application.version = "1.0";
        SceneManager.GetActiveScene().name = "Demo";
        // Both flags are true, so CxApi.VR.IsSwitchingMode reports false.
        XRSettings.enabled = true;
        XRSettings.isDeviceActive = true;

        var profile = new BuildProfile {
            name = "example",
            anzuAppKey = "example-key",
            omnivirtBillboard = "1001",
            onlineSettings = true,
            onlineSettingsURL = new Uri(Path.Combine(AppContext.BaseDirectory, "settings.xml")).AbsoluteUri,
        };
        // Init starts the settings download and the interstitial and rewarded video loads;
        // BillboardAd.Start waits each frame until IsInitDone turns true.
        CxApi.Init(profile, new PlayService());

        // Objects are built inactive, wired as a scene would be, then activated.
        var billboardObject = Inactive("Billboard", null);
        var billboard = billboardObject.AddComponent<BillboardAd>();
        billboard.placementTag = "lobby";
        billboard.allowInteraction = true;

        var anzuObject = Inactive("AnzuProvider", billboardObject);
        var anzuProvider = anzuObject.AddComponent<AnzuBillboard>();
        var buttonObject = new GameObject("ClickButton");
        buttonObject.AddComponent<RectTransform>();
        anzuObject.AddComponent<AnzuBillboardTexture>().clickButton = buttonObject.AddComponent<Button>();

        var admixObject = Inactive("AdMixProvider", billboardObject);
        var admixProvider = admixObject.AddComponent<AdMixBillboard>();
        billboard.adMixImage = Inactive("AdMixImagePlacement", billboardObject).AddComponent<AdvirObject>();

        var omniVirtObject = Inactive("OmniVirtProvider", billboardObject);
        var omniVirtProvider = omniVirtObject.AddComponent<OmniVirtBillboard>();
        omniVirtProvider.renderPlane = Inactive("RenderPlane", null);

        // The array order does not decide which provider loads first; BillboardAd.Start ranks the
        // providers by the CPM that each Init returns.
        billboard.providers = new BillboardAdProvider[] { anzuProvider, admixProvider, omniVirtProvider };
        Print(billboard.OnAdReady, "Billboard: OnAdReady");
        Print(billboard.OnAdFailed, "Billboard: OnAdFailed");
        // Activated only after the providers and the event listeners are in place, so its Start
        // finds them set.
        billboardObject.SetActive(true);

        // Each flag is set by listeners below, and the frame loop ends once all three are true.
        bool billboardsDone = false, cornerDone = false, updateDone = false;

        var waitObject = Inactive("WaitBillboardAds", null);
        var wait = waitObject.AddComponent<WaitBillboardAds>();
        Print(wait.OnStart, "WaitBillboardAds: OnStart");
        Print(wait.OnReady, "WaitBillboardAds: OnReady");
        wait.OnReady.AddListener(() => billboardsDone = true);
        waitObject.SetActive(true);

        var cornerObject = Inactive("CornerAd", null);
        var corner = cornerObject.AddComponent<CornerAd>();
        Print(corner.OnLoad, "CornerAd: OnLoad");
        Print(corner.OnLoadComplete, "CornerAd: OnLoadComplete");
        Print(corner.OnShow, "CornerAd: OnShow");
        Print(corner.OnFail, "CornerAd: OnFail");
        // A failure counts as done too, so a corner ad that is not filled does not keep the loop
        // running to its limit.
        corner.OnShow.AddListener(() => cornerDone = true);
        corner.OnFail.AddListener(() => cornerDone = true);
        cornerObject.SetActive(true);

        var updateObject = Inactive("AppUpdateChecker", null);
        var updates = updateObject.AddComponent<AppUpdateChecker>();
        Print(updates.OnCheck, "AppUpdateChecker: OnCheck");
        Print(updates.OnUpToDate, "AppUpdateChecker: OnUpToDate");
        Print(updates.OnUpdateAvailable, "AppUpdateChecker: OnUpdateAvailable");
        Print(updates.OnUpdateRequired, "AppUpdateChecker: OnUpdateRequired");
        Print(updates.OnCompleted, "AppUpdateChecker: OnCompleted");
        Print(updates.OnFailed, "AppUpdateChecker: OnFailed");
        // As with the corner ad, both completion and failure end the update check's part.
        updates.OnCompleted.AddListener(() => updateDone = true);
        updates.OnFailed.AddListener(() => updateDone = true);
        updateObject.SetActive(true);

        // Runs at most 1000 frames and stops early once all three flags are set; if one is never
        // set, the summary below still prints after the last frame.
        for (int frame = 0; frame < 1000 && !(billboardsDone && cornerDone && updateDone); frame++) {
            PlayerLoop.Frame(0.1f);
        }

        // Read after the loop, so the ad network has had time to answer the interstitial and
        // rewarded video loads. The start message counts as shown only if settings.xml held a
        // non-empty start_message.
        Console.WriteLine("Session: first " + CxApi.IsFirstSession() + ", start message shown " + CxApi.DidShowStartMessage()
            + ", signed in " + CxApi.Play.IsSignedIn() + ", interstitial " + CxApi.Ads.HasAd() + ", rewarded video " + CxApi.Ads.HasRewardedVideo());
    }

    /// <summary>
    /// Returns a new object that is already deactivated and, when a parent is given, placed under
    /// it.
    /// </summary>
    static GameObject Inactive(string name, GameObject parent) {
        var go = new GameObject(name);
        go.SetActive(false);
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// Adds to the event's listeners rather than replacing them, so the done-flag listeners added
    /// later still run after the label is printed.
    /// </summary>
    static void Print(UnityEvent e, string text) {
        e.AddListener(() => Console.WriteLine(text));
    }
}
