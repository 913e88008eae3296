// Stand-in for the ad network behind CxApi.Ads and cxAds (not a real network): a load answers
// fill one frame later; showing and closing only print.
using System;
using System.Collections;
using UnityEngine;

public static class AdNetwork {
    public static bool fill = true;

    public static IEnumerator Load(string placement, Action<bool> loaded) {
        yield return null;
        loaded(fill);
    }

    public static void Show(string placement) {
        Debug.Log("AdNetwork: show " + placement);
    }

    public static void Close(string placement) {
        Debug.Log("AdNetwork: close " + placement);
    }
}
