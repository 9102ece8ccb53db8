using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class LevelTests
{
    [Fact]
    public void PlayHidesTheMenuAndRaisesTheRodBeforeShootingIsAllowed()
    {
        Start();
        Run("send GameScene PlayFunction", "frames 30");
        Assert.False(State.isAllowed);
        Run("frames 60");
        Assert.All(new[] { Script.playBtn, Script.levelBg, Script.botBtns, Script.guideText, Script.LevelNumberText, Script.MainLevelText }, b => Assert.False(b.activeSelf));
        Assert.Equal(2.99f, Script.rod[0].transform.localPosition.y);
        Assert.True(State.isAllowed);
    }

    [Fact]
    public void HeldFireBreaksBottlesAndEverySixteenthBringsTheNextPlatform()
    {
        Start(("LevelCount", 2));
        Play();
        Run("hold 80");
        Assert.True(Bullets >= 16);
        Run("hit bottle 9");
        Assert.Equal("18", Text("ScoreCountTextPro"));
        Assert.Equal("09", Text("BottleCountText"));
        Assert.False(Get<Animator>("EncouragingTexts").GetBool("scaleText"));
        Run("hit bottle");
        Assert.True(Get<Animator>("EncouragingTexts").GetBool("scaleText"));
        Assert.Single(Find("EncouragingTexts").transform.Cast<Transform>(), t => t.GetComponent<Image>().enabled);
        Run("hit bottle 6");
        Assert.Equal("32", Text("ScoreCountTextPro"));
        Assert.False(State.isAllowed);
        float y = Script.rod[0].transform.localPosition.y;
        Run("frames 90");
        Assert.Equal(1, State.currentPlatform);
        Assert.Equal(y - 1, Script.rod[0].transform.localPosition.y, 3);
        Assert.True(State.isAllowed);
    }

    [Fact]
    public void TheBossFallsAtTheTwentyFifthHitAndTheStageTurns()
    {
        Start();
        Play();
        ClearPlatforms();
        Assert.Equal(8, State.currentPlatform);
        Run("hold 120", "hit boss 24");
        Assert.Equal(-10f, Find("SingleObstacles").transform.position.y);
        Assert.Equal(0, State.stageCount);
        Assert.NotNull(Find("transparentBottle").GetComponent<iTween>());
        Log();
        Run("hit boss");
        Assert.Equal(1, State.stageCount);
        Assert.Equal(178, State.score);
        Assert.Equal("160", Text("BottleCountText"));
        Assert.False(Script.FireBtn.GetComponent<Button>().interactable);
        Assert.Contains("Vibrate", Log());
        Assert.Equal(0, Bullets);
        Run("frames 250");
        Assert.Equal(Vector3.zero, Find("transparentBottle").transform.localScale);
        Assert.Null(Find("transparentBottle").GetComponent<iTween>());
        Assert.True(Get<Animator>("gun").GetBool("moveToStage2"));
        Run("send gun SecondStageReached", "frames 60");
        Assert.False(Get<Animator>("gun").GetBool("moveToStage2"));
        Assert.Equal(0, State.currentPlatform);
        Assert.Equal(2.99f, Script.rod[1].transform.localPosition.y);
        Assert.Equal(0f, Find("SingleObstacles1").transform.position.y);
        Assert.True(State.isAllowed);
    }

    [Fact]
    public void TheSecondBossFinishesTheLevelAndTheDialogueShowsTheResult()
    {
        Start();
        Play();
        for (int stage = 0; stage < 2; stage++)
        {
            ClearPlatforms();
            Run("hold 120", "hit boss 25", "frames 250", "send gun SecondStageReached", "frames 60");
        }
        Assert.True(State.LevelFinished);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelCount"));
        Assert.Equal(356, PlayerPrefs.GetInt("HighScore"));
        Assert.False(Script.FireBtn.activeSelf);
        Assert.Contains("progression Complete game score 356", Log());
        Run("frames 200");
        Assert.True(Script.blackOverlay.activeSelf);
        Transform dialogue = Find("LevelCompleteDialogue").transform;
        Assert.Equal(new[] { "Best: 356", "356", "Level 1 Cleared!" }, Enumerable.Range(0, 3).Select(i => dialogue.GetChild(i).GetComponent<Text>().text));
        Assert.True(dialogue.GetChild(3).gameObject.activeSelf && dialogue.GetChild(4).gameObject.activeSelf);
    }

    [Fact]
    public void NextLevelShowsAnInterstitialResetsTheRunAndLoadsTheSavedLevel()
    {
        Start();
        Play();
        Run("hold 20", "hit bottle 3");
        PlayerPrefs.SetInt("LevelCount", 2);
        Log();
        Run("send GameScene RestartGame false", "frames 2");
        Assert.Contains("ShowAds: AdMob interstitial", Log());
        Assert.Equal((0, 0, 0, 0, false), (State.score, State.bottleCount, State.stageCount, State.currentPlatform, State.MoveStatus));
        Assert.Equal("LEVEL 2", Text("LevelNumberText"));
        Assert.Equal(Script.backgroundColors[1], Script.bg.color);
        Assert.True(Active(Script.SingleObstacles[3]));
    }

    [Fact]
    public void ABulletScoresNothingWhileShootingIsNotAllowedOrOnAPoleOrPlatform()
    {
        Start();
        Play();
        Run("hold 20");
        State.isAllowed = false;
        Run("hit bottle");
        State.isAllowed = true;
        Run("hit pole");
        GameObject platform = Script.rod[0].transform.GetChild(0).gameObject;
        Find("gun").transform.Cast<Transform>().First(t => t.tag == "bullet").gameObject.SendMessage("OnCollisionEnter", new Collision(platform));
        Run("frames 1");
        Assert.Equal((0, 0), (State.score, State.bottleCount));
        Assert.True(platform.transform.GetChild(0).GetComponent<Collider>().enabled);
    }

    [Theory]
    [InlineData(21, 1, true, false)]
    [InlineData(81, 2, true, true)]
    [InlineData(101, 5, false, true)]
    [InlineData(22, 0, false, false)]
    public void ALevelEndShowsTheUnlockPopUpAfterMultiplesOf20To80AndTheRateMenuEveryThirdTime(int savedLevel, int rateCount, bool unlock, bool rate)
    {
        Start(("LevelCount", savedLevel), ("ratecount", rateCount));
        Run("send GameScene GameEnd", "frames 190");
        Assert.Equal(unlock, Field<GameObject>(Script, "unlockPopUp").activeSelf);
        Assert.Equal(rate, Script.RateMenu.activeSelf);
        Assert.Equal("Level " + (savedLevel - 1) + " Cleared!", Find("LevelCompleteDialogue").transform.GetChild(2).GetComponent<Text>().text);
    }
}
