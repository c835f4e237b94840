// Stand-in for the AdMob plug-in (SA_Singleton, AndroidAdMobController, GADBannerSize, the banner),
// written for this project: no ads are served; each step is logged. A requested interstitial
// finishes loading on a later frame and then raises OnInterstitialLoaded.
using System;
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T current;

    public static T instance
    {
        get
        {
            if (current == null)
            {
                var go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
                current = go.AddComponent<T>();
            }
            return current;
        }
    }
}

public enum GADBannerSize { BANNER, SMART_BANNER, FULL_BANNER, LEADERBOARD, MEDIUM_RECTANGLE }

public class AdBanner
{
    public bool IsVisible = true;

    public void Hide()
    {
        IsVisible = false;
        Debug.Log("Ads: banner hidden");
    }
}

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController>
{
    public event Action OnInterstitialLoaded, OnInterstitialOpened, OnInterstitialClosed;
    int requestedOnFrame = -1;

    public void Init(string bannerUnitId) { Debug.Log("Ads: init " + bannerUnitId); }
    public void SetInterstisialsUnitID(string unitId) { Debug.Log("Ads: interstitial unit " + unitId); }

    public void LoadInterstitialAd()
    {
        requestedOnFrame = Time.frameCount;
        Debug.Log("Ads: interstitial requested");
    }

    void Update()
    {
        if (requestedOnFrame < 0 || Time.frameCount <= requestedOnFrame) return;
        requestedOnFrame = -1;
        Debug.Log("Ads: interstitial loaded");
        if (OnInterstitialLoaded != null) OnInterstitialLoaded();
    }

    /// <summary>
    /// Opened and closed fire at once here and nothing is shown; with the AdMob plug-in the closed
    /// event comes only after the user dismisses the ad.
    /// </summary>
    public void ShowInterstitialAd()
    {
        Debug.Log("Ads: interstitial opened");
        if (OnInterstitialOpened != null) OnInterstitialOpened();
        Debug.Log("Ads: interstitial closed");
        if (OnInterstitialClosed != null) OnInterstitialClosed();
    }

    public AdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        Debug.Log("Ads: banner " + size + " at " + anchor);
        return new AdBanner();
    }
}
