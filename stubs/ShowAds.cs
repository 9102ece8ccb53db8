// A plain stand-in of ShowAds, the game's ad manager, an ad service: each call logs what it would show with the unit
// id it holds; it shows nothing and grants no reward.
using UnityEngine;

public class ShowAds
{
    public static ShowAds Instance { get; } = new ShowAds();
    public string lcAdmobBanner, lcAdmobIntstl, lcLbAlert, lcLbIntstl;
    public bool isFirstTime;

    public void InitializeAds() { Debug.Log("ShowAds: initialise ads, banner " + lcAdmobBanner + ", interstitial " + lcAdmobIntstl + ", alert " + lcLbAlert + ", Leadbolt interstitial " + lcLbIntstl); }
    public void InitializeAdmobInterstitial() { Debug.Log("ShowAds: load AdMob interstitial " + lcAdmobIntstl); }
    public void ShowAdmobInterstitial() { Debug.Log("ShowAds: AdMob interstitial " + lcAdmobIntstl); }
    public void ShowChartboost() { Debug.Log("ShowAds: Chartboost interstitial"); }
    public void ShowLeadboltAlert() { Debug.Log("ShowAds: Leadbolt alert " + lcLbAlert); }
    public void ShowLeadboltInterstitial() { Debug.Log("ShowAds: Leadbolt interstitial " + lcLbIntstl); }
    public void ShowUnityAd() { Debug.Log("ShowAds: Unity ad"); }
    public void ShowRewardedVideo() { Debug.Log("ShowAds: rewarded video, no reward"); }
}
