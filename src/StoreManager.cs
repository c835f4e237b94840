using UnityEngine;

public class StoreManager : MonoBehaviour
{
    /// <summary>
    /// Set by CallAds; stays null when ads were never set up.
    /// </summary>
    public static AdBanner TopBanner;

    public void RemoveAds()
    {
        BillingService.Purchase("remove_ads", paid =>
        {
            if (!paid)
            {
                Debug.Log("Remove ads was not purchased.");
                return;
            }
            PlayerPrefs.SetInt("NoAds", 1);
            if (TopBanner != null)
            {
                TopBanner.Hide();
            }
        });
    }
}
