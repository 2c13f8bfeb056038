// Stand-in for the ad SDK (ControlsBase, AdControl): each request is logged with its place; no ad
// is shown, and a rewarded video counts as watched to its end: onReward, then onClose. ExitGame
// quits the application.
using System;
using UnityEngine;

namespace AndroidControl { }

public class ControlsBase<T> where T : new()
{
    static T instance;
    public static T Instance => instance ??= new T();
}

public class AdControl : ControlsBase<AdControl>
{
    public void ShowSplash() => Debug.Log("ad: splash");
    public void ShowBanner() => Debug.Log("ad: banner");
    public void HideBanner() => Debug.Log("ad: hide banner");
    public void ShowIntAd(string place) => Debug.Log("ad: interstitial " + place);
    public void ShowRwAd(string place, Action onReward, Action onClose, Action onFail)
    {
        Debug.Log("ad: rewarded " + place);
        onReward();
        onClose();
    }

    public void ExitGame()
    {
        Debug.Log("ad: exit game");
        Application.Quit();
    }
}
