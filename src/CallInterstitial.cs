/*
 * With ad removal not bought, shows a loaded interstitial half a second after this object starts
 * on half of all starts, then asks for the next one to load.
 */
using UnityEngine;

public class CallInterstitial : MonoBehaviour
{
    bool interstitialDisplayed;

    void Start()
    {
        if (PlayerPrefs.GetInt("NoAds") == 1)
        {
            return;
        }
        // Range with integer bounds excludes the maximum, so this yields 0 or 1, a 50% chance.
        if (UnityEngine.Random.Range(0, 2) == 0) {
            Invoke("ShowInterstitial", 0.5f);
        }
    }

    private void ShowInterstitial()
    {
        if (CallAds.InterstitialLoaded)
        {
            SA_Singleton<AndroidAdMobController>.instance.ShowInterstitialAd();
            // Reloading refills the flag cleared by the open event.
            Invoke("RequestNewInterstitial", 0.5f);
        }
    }

    private void RequestNewInterstitial()
    {
        SA_Singleton<AndroidAdMobController>.instance.LoadInterstitialAd();
    }
}
