/*
 * Checks what follows an obstacle hit: the countdown for a second chance, the rewarded video that
 * continues play once per run, restarting, the ads shown on alternate failures, and the percentage
 * in the fail texts.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class ChanceTests
{
    [Fact]
    public void AnObstacleHitOffersASecondChanceThatFailsTheLevelAtZero()
    {
        Start();
        Play();
        Run("hold 20", "hit obstacle");
        Assert.Equal((false, true, 0), (State.isAllowed, State.secondChance, Bullets));
        Assert.True(Script.blackOverlay.activeSelf && Script.continueBtn.activeSelf && Script.restartBtn.activeSelf);
        Run("frames 100");
        // After 100 frames the countdown image is about two thirds full, and after 300 it is full
        // and the level fails.
        Assert.Equal(0.663f, Script.ChanceTime.fillAmount, 3);
        Run("frames 200");
        Assert.True(Script.LevelFailText.activeSelf && Script.PercentageText.activeSelf);
        Assert.False(Script.continueBtn.activeSelf || State.MoveStatus || State.secondChance);
        Assert.Equal(1f, Script.ChanceTime.fillAmount);
    }

    [Fact]
    public void TheRewardedVideoResumesPlayOnceARun()
    {
        Start();
        Play();
        Run("hold 20", "hit obstacle");
        Log();
        // Host.Run is called directly here.
        Host.Run("send GameScene ContinueFunction");
        Assert.Contains("HandleRewardBasedVideoClosed", Log());
        Assert.False(Script.restartBtn.GetComponent<Button>().interactable);
        Assert.False(Script.blackOverlay.activeSelf || Script.restartBtn.activeSelf || Script.LevelFailText.activeSelf);
        Run("frames 130");
        Assert.True(State.isAllowed && State.continuedAlready);
        Assert.True(Script.restartBtn.GetComponent<Button>().interactable);
        Run("hold 20", "hit obstacle");
        Assert.True(Script.LevelFailText.activeSelf && Script.restartBtn.activeSelf);
        Assert.False(Script.continueBtn.activeSelf || State.isAllowed || State.MoveStatus);
    }

    [Fact]
    public void RestartKeepsTheLevelAndResetsTheRun()
    {
        Start(("LevelCount", 3));
        Play();
        Run("hold 20", "hit bottle 3", "hit obstacle", "send GameScene RestartGame true", "frames 2");
        Assert.Equal("LEVEL 3", Text("LevelNumberText"));
        Assert.Equal((0, 0, 1, false), (State.score, State.bottleCount, State.levelFailedCount, State.secondChance));
        Assert.True(Script.playBtn.activeSelf);
    }

    [Fact]
    public void EverySecondFailureShowsAnAdTheUnityAdAndTheInterstitialByTurns()
    {
        Start();
        string[] ads = new string[4];
        for (int i = 0; i < 4; i++)
        {
            Log();
            Run("send GameScene RestartGame true");
            ads[i] = Log();
        }
        // The first and third failures show no ad, while the second and fourth alternate between
        // the two ad kinds.
        Assert.DoesNotContain("ShowAds", ads[0] + ads[2]);
        Assert.Contains("ShowAds: Unity ad", ads[1]);
        Assert.Contains("ShowAds: AdMob interstitial", ads[3]);
    }

    [Fact]
    public void BothFailTextsCountTheBottlesAgainst320()
    {
        Start();
        // 64 of 320 bottles is 20%, and both the continue path and the cancel path must show it.
        State.bottleCount = 64;
        Run("send GameScene ContinueFunction");
        Assert.Equal("20%", Script.PercentageText.GetComponent<Text>().text);
        Run("send GameScene CancelFunction");
        Assert.Equal("20%", Text("PercentageText"));
    }

    [Fact]
    public void LeavingTheAppFromTheVideoGivesNoReward()
    {
        Start();
        Play();
        Run("hold 20", "hit obstacle");
        Get<GoogleMobileAdsDemoScript>("Ads").HandleRewardBasedVideoLeftApplication(null, null);
        Assert.True(State.rewardedFailed);
        Run("frames 90");
        Assert.False(State.rewardedFailed || State.isAllowed || State.continuedAlready);
    }

    [Fact]
    public void WithNoVideoReadyShowAdsIsAskedAndNothingContinues()
    {
        Start();
        Play();
        Run("hold 20", "hit obstacle");
        GoogleMobileAdsDemoScript ads = Get<GoogleMobileAdsDemoScript>("Ads");
        // An empty unit id with the script restarted leaves no video ready.
        ads.adUnitId = "";
        ads.Start();
        Log();
        Run("send GameScene ContinueFunction", "frames 90");
        string log = Log();
        Assert.Contains("ShowAds: rewarded video", log);
        Assert.Contains("Reward based video ad is not ready yet", log);
        Assert.False(State.isAllowed || State.continuedAlready);
        Assert.True(Script.blackOverlay.activeSelf);
    }
}
