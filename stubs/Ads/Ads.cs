// Plain stand-in for the ad service (not rebuilt): it prints that an ad was shown; an interstitial
// closes and calls back; a rewarded video plays to its end, reports the reward, then calls the end
// handler.
using System;
using UnityEngine;

public class AdMobInterstitial
{
    public static AdMobInterstitial I { get; } = new AdMobInterstitial();

    public void Show(Action onClosed)
    {
        Debug.Log("Ad: interstitial shown");
        onClosed?.Invoke();
    }
}

public class AdMobReward
{
    public static AdMobReward I { get; } = new AdMobReward();

    private Action m_EndHandler;

    /// <summary>False stands for a viewer who closes the video before its end: no reward.</summary>
    public bool m_WatchToEnd = true;

    public void SetEndRewardedHandler(Action handler)
    {
        m_EndHandler = handler;
    }

    public void Show(Action onRewarded, Action onFailed = null)
    {
        Debug.Log("Ad: rewarded video shown");
        if (m_WatchToEnd)
        {
            onRewarded?.Invoke();
        }
        m_EndHandler?.Invoke();
    }
}
