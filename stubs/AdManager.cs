// Stand-in for the ad service's AdManager: no ad is requested or shown; each call prints one line.
using UnityEngine;

public class AdManager : MonoBehaviour
{
    public void RequestSmartBanner()
    {
        Debug.Log("ad banner requested");
    }

    public void ShowBanner()
    {
        Debug.Log("ad banner shown");
    }

    public void HideBanner()
    {
        Debug.Log("ad banner hidden");
    }

    public void RequestInterstitial()
    {
        Debug.Log("ad interstitial requested");
    }

    public void ShowInterstitial()
    {
        Debug.Log("ad interstitial shown");
    }
}
