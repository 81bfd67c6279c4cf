// Stand-in for the interstitial-ad component: it logs that an interstitial was shown. No ad is
// requested or shown.
using UnityEngine;

public class GoogleMobileAdsImplement : MonoBehaviour
{
    public void ShowInterstitial()
    {
        Debug.Log("Ads: interstitial shown");
    }
}
