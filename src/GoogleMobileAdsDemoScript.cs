using GoogleMobileAds.Api;
using System;
using UnityEngine;
using UnityEngine.UI;

public class GoogleMobileAdsDemoScript : MonoBehaviour
 {
     /// <summary>
     /// Set in the Inspector; if left empty, the load request carries no unit id.
     /// </summary>
     public string adUnitId = string.Empty;    
     private RewardBasedVideoAd rewardBasedVideo;
     private static string outputMessage = string.Empty;

     public static string OutputMessage
     {
         set { outputMessage = value; }
     }
    
     /// <summary>
     /// RewardBasedVideoAd.Instance is shared, so each Start adds a set of handlers to the same
     /// object and OnDestroy takes them off again.
     /// </summary>
     public void Start()
     {
         //Get the rewarded video object.
         rewardBasedVideo = RewardBasedVideoAd.Instance;

         RequestRewardBasedVideo();
         //Pause the app while a full-screen ad is shown on iOS
         MobileAds.SetiOSAppPauseOnBackground(true);

         // Called when the user should be rewarded for watching a video.
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
         // Called when an ad request has successfully loaded.
         rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
         // Called when an ad request failed to load.
         rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
         // Called when an ad is shown.
         rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
         // Called when the ad starts to play.
         rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
         // Called when the ad is closed.
         rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
         // Called when the ad click caused the user to leave the application.
         rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
     }

     public void OnDestroy()
     {
         RewardBasedVideoAd.Instance.OnAdRewarded -= HandleRewardBasedVideoRewarded;
         RewardBasedVideoAd.Instance.OnAdLoaded -= HandleRewardBasedVideoLoaded;
         RewardBasedVideoAd.Instance.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
         RewardBasedVideoAd.Instance.OnAdOpening -= HandleRewardBasedVideoOpened;
         RewardBasedVideoAd.Instance.OnAdStarted -= HandleRewardBasedVideoStarted;
         RewardBasedVideoAd.Instance.OnAdClosed -= HandleRewardBasedVideoClosed;
         RewardBasedVideoAd.Instance.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication;
     }

     public void Update()
     {        
     }

     private AdRequest CreateAdRequest()
     {
         return new AdRequest.Builder().Build();
     }

     private void RequestRewardBasedVideo()
     {
         // Start requests an ad; a closed video, or a request with none ready, loads the next.
         this.rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), adUnitId);
     }

     /// <summary>
     /// When no AdMob video is loaded, this falls back to ShowAds.ShowRewardedVideo.
     /// </summary>
     public void ShowRewardBasedVideo()
     {
         if (this.rewardBasedVideo.IsLoaded())
         {
             rewardBasedVideo.Show();
         }
         else
         {
            ShowAds.Instance.ShowRewardedVideo();
            print("Reward based video ad is not ready yet");
            RequestRewardBasedVideo();
         }
     }

     public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
     {
         print("HandleRewardBasedVideoLoaded event received");
     }

     public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
     {
         print(
             "HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
     }

     public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
     {
         print("HandleRewardBasedVideoOpened event received");
     }

     public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
     {
         print("HandleRewardBasedVideoStarted event received");
     }

     public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
     {
         print("HandleRewardBasedVideoClosed event received");
         RequestRewardBasedVideo();
     }

     /// <summary>
     /// Only sets GameManager.reward; the Reward amount and type are not read.
     /// </summary>
     public void HandleRewardBasedVideoRewarded(object sender, Reward args)
     {
        GameManager.Instance.reward = true;
     }

     /// <summary>
     /// Leaving the app from the ad marks rewardedFailed.
     /// </summary>
     public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
     {
         print("HandleRewardBasedVideoLeftApplication event received");
        GameManager.Instance.rewardedFailed = true;
     }
 }
