/*
 * Copies the ad unit ids set in the inspector into the shared ShowAds singleton, then initializes
 * ads once, using the singleton's isFirstTime flag as the guard. The static methods let any code
 * trigger one ad type through the singleton and log the call.
 */
using UnityEngine;

public class AdsScript : MonoBehaviour
{
    public string AdmobBanner = string.Empty;
    public string AdmobInterstitial = string.Empty;
    public string LeadboltAlert = string.Empty;
    public string LeadboltInterstitial = string.Empty;

    void Start()
    {
        // The ids are pushed before InitializeAds so the first initialization receives them; later
        // Starts still overwrite the ids but skip re-initializing.
        ShowAds.Instance.lcAdmobBanner = AdmobBanner;
        ShowAds.Instance.lcAdmobIntstl = AdmobInterstitial;
        ShowAds.Instance.lcLbAlert = LeadboltAlert;
        ShowAds.Instance.lcLbIntstl = LeadboltInterstitial;

        if (!ShowAds.Instance.isFirstTime)
        {   ShowAds.Instance.InitializeAds();
            ShowAds.Instance.isFirstTime = true; }
    }

    public static void showChartboost()
    {
        ShowAds.Instance.ShowChartboost();
        Debug.Log("Show Chartboost Called!");
    }

    
   
     public static void ShowAdmobInterstitial()
     {
         Debug.Log("Show Admob Interstitial Called!");
         ShowAds.Instance.ShowAdmobInterstitial();
     }

     public static void showLeadboltAlert()
     {
         ShowAds.Instance.ShowLeadboltAlert();
         Debug.Log("Show LeadboltAlert Called!");
     }

     public static void ShowLeadboltInterstitial()
     {
         Debug.Log("Show LeadboltInterstitial Called!");
         ShowAds.Instance.ShowLeadboltInterstitial();
     }
}
