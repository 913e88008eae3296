using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Admix.AdmixCore;
using LordaRel;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.XR;
using Xunit;

// The engine stand-in is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Does the host's part for a test: builds objects inactive so that fields are wired before Awake,
// runs frames, captures what is printed and resets what it set.
public abstract class SceneTest : IDisposable {
    private readonly List<GameObject> made = new List<GameObject>();
    private readonly TextWriter console = Console.Out;
    protected readonly StringWriter output = new StringWriter();
    protected readonly string folder = Directory.CreateTempSubdirectory().FullName;
    protected string events = "";

    protected SceneTest() {
        Console.SetOut(output);
    }

    protected GameObject Make(string name, GameObject parent = null) {
        var go = new GameObject(name);
        go.SetActive(false);
        if (parent != null) go.transform.parent = parent.transform;
        made.Add(go);
        return go;
    }

    protected T Add<T>(string name, GameObject parent = null) where T : Component, new() {
        return Make(name, parent).AddComponent<T>();
    }

    protected void Log(UnityEvent e, string name) {
        e.AddListener(() => events += name + " ");
    }

    protected static void Run(int frames, float deltaTime = 0.1f) {
        for (int i = 0; i < frames; i++) PlayerLoop.Frame(deltaTime);
    }

    // Runs frames until done, giving downloads on other threads time to answer.
    protected static void RunUntil(Func<bool> done) {
        for (int i = 0; i < 3000 && !done(); i++) {
            PlayerLoop.Frame(0.1f);
            Thread.Sleep(2);
        }
        Assert.True(done());
    }

    protected string Url(string file, string text) {
        File.WriteAllText(Path.Combine(folder, file), text);
        return new Uri(Path.Combine(folder, file)).AbsoluteUri;
    }

    // A profile whose online settings hold the variables given as "name=value" words, then more.
    protected BuildProfile Online(string variables, string more = "") {
        var vars = variables.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(v => v.Split('='))
            .Select(v => "<variable name=\"" + v[0] + "\" value=\"" + v[1] + "\"/>");
        var xml = "<settings><variables>" + string.Concat(vars) + "</variables>" + more + "</settings>";
        return new BuildProfile { name = "main", onlineSettings = true, onlineSettingsURL = Url("settings.xml", xml) };
    }

    protected static BuildProfile Init(BuildProfile profile, IPlayService playService = null) {
        CxApi.Init(profile, playService);
        RunUntil(CxApi.IsInitDone);
        return profile;
    }

    public void Dispose() {
        foreach (var go in made) UnityEngine.Object.Destroy(go);
        PlayerPrefs.DeleteAll();
        AdNetwork.fill = anzu.AnzuUnity.fill = AdvirObject.fill = OmniVirt.BillboardAd.fill = true;
        XRSettings.enabled = XRSettings.isDeviceActive = false;
        Application.version = "1.0";
        Console.SetOut(console);
        Directory.Delete(folder, true);
    }
}
