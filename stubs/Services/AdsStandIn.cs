// Plain stand-in for the ad service on the objects named Ads_Handler and Ads_Taltaren (not that service):
// each call is logged; no ad is loaded or shown.
using UnityEngine;

public class AdsStandIn : MonoBehaviour
{
    public void cacheAd() => Debug.Log(name + ": cacheAd");
    public void loadInterstitial() => Debug.Log(name + ": loadInterstitial");
    public void autoLoadAd() => Debug.Log(name + ": autoLoadAd");
}
