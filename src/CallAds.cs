/*
 * Unless the saved NoAds preference is 1, sets up the Android AdMob banner and interstitial once
 * and keeps this object alive across scene loads. The static InterstitialLoaded flag is how
 * CallInterstitial learns whether an interstitial is ready to show.
 */
using UnityEngine;

public class CallAds : MonoBehaviour
{
    public static bool InterstitialLoaded = false;

    void Start()
    {
        if (PlayerPrefs.GetInt("NoAds") == 1)
        {
            return;
        }
        // Kept across scenes so the interstitial event subscriptions below stay attached after a
        // level change.
        DontDestroyOnLoad(gameObject);
        SA_Singleton<AndroidAdMobController>.instance.Init("YOUR_ADMOB_BANNER_UNIT_ID");
        SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
        SA_Singleton<AndroidAdMobController>.instance.LoadInterstitialAd();
        SA_Singleton<AndroidAdMobController>.instance.OnInterstitialLoaded += OnInterstisialsLoaded;
        SA_Singleton<AndroidAdMobController>.instance.OnInterstitialOpened += OnInterstisialsOpen;
        SA_Singleton<AndroidAdMobController>.instance.OnInterstitialClosed += OnInterstisialsClosed;
        // The banner is stored in StoreManager.TopBanner.
        StoreManager.TopBanner = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.UpperCenter, GADBannerSize.BANNER);
    }

    private void OnInterstisialsLoaded()
    {
        // Static so CallInterstitial can read it; an opened interstitial sets it back to false.
        InterstitialLoaded = true;
    }

    private void OnInterstisialsOpen()
    {
        // Cleared on open so the same ad is not shown twice; the flag stays false until a later
        // load completes.
        InterstitialLoaded = false;
    }

    private void OnInterstisialsClosed()
    {
    }
}
