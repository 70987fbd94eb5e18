// Stand-in for the Heyzap ads SDK (its old global API), not Heyzap: no ads are shown here, it prints what it is asked;
// a rewarded video that is shown reports, on the next frame, that it was watched to the end, if one was fetched.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class HeyzapAds
{
    public const int FLAG_NO_OPTIONS = 0;

    public static void start(string publisherId, int options)
    {
        Engine.Print("[Heyzap] started with " + publisherId);
    }
}

public static class HZIncentivizedAd
{
    internal static readonly HashSet<string> fetched = new HashSet<string>();

    public static bool isAvailable(string tag)
    {
        return fetched.Contains(tag);
    }

    public static void fetch(string tag)
    {
        Engine.Print("[Heyzap] rewarded video fetched: " + tag);
        fetched.Add(tag);
    }

    public static void SetDisplayListener(Action<string, string> listener)
    {
        displayListener = listener;
    }

    public static void show(string tag)
    {
        Engine.Print("[Heyzap] rewarded video shown: " + tag);
        var state = fetched.Remove(tag) ? "incentivized_result_complete" : "show_failed";
        var listener = displayListener;
        Engine.AtNextFrame(() => listener(state, tag));
    }

    private static Action<string, string> displayListener = (state, tag) => { };
}

public static class HZInterstitialAd
{
    public static void show()
    {
        Engine.Print("[Heyzap] interstitial shown");
    }
}
