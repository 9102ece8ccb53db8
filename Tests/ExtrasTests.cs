/*
 * Checks the sound toggle and its saved state across a restart, the rate menu and store link,
 * screenshot file naming, ads set up once with unit ids handed on again, the encouraging text
 * events, and the spinning platform.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class ExtrasTests
{
    [Fact]
    public void MutingSilencesTheShotsAndHitsAndLastsToTheNextStart()
    {
        Start();
        Run("send GameScene SoundTurnOnOff");
        Assert.Equal(("MuteImg", 1), (Script.SoundBtnImg.sprite.name, PlayerPrefs.GetInt("SoundsMute")));
        Play();
        Log();
        Run("hold 20", "hit bottle 2", "hit pole");
        Assert.DoesNotContain("Sound:", Log());
        Run("send GameScene SoundTurnOnOff", "hold 20", "hit bottle 2", "hit pole");
        Assert.Equal("UnmuteImg", Script.SoundBtnImg.sprite.name);
        string log = Log();
        Assert.All(new[] { "Sound: bulletEffect", "Sound: glass1", "Sound: wood1" }, s => Assert.Contains(s, log));
        Run("send GameScene SoundTurnOnOff");
        Host.Start();
        Assert.Equal("MuteImg", Script.SoundBtnImg.sprite.name);
    }

    [Fact]
    public void RatingNowSavesItClosesTheMenuAndOpensTheStorePage()
    {
        Start();
        Run("send GameScene ShowRateMenu", "send GameScene RateLater");
        Assert.False(Script.RateMenu.activeSelf);
        Run("send GameScene ShowRateMenu", "send GameScene RateNow");
        Assert.False(Script.RateMenu.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("IsRated"));
        Assert.Contains("Open URL: http://play.google.com/store/apps/details?id=" + Application.identifier, Log());
    }

    [Fact]
    public void ReturnSavesTheNextFreeScreenshotName()
    {
        // With screenshots 1 to 3 already present, the next free name is screenshot4; all four
        // files are deleted afterwards.
        string[] taken = { "screenshot1.png", "screenshot2.png", "screenshot3.png" };
        foreach (string name in taken)
            File.WriteAllText(name, "");
        Start();
        Run("key Return");
        Assert.True(File.Exists("screenshot4.png"));
        foreach (string name in taken.Append("screenshot4.png"))
            File.Delete(name);
    }

    [Fact]
    public void TheAdsAreInitialisedOnceAndTheUnitIdsHandedOnEachStart()
    {
        Start();
        Assert.Contains("ShowAds: initialise ads, banner admob-banner-unit", Log());
        // The cleared id must be restored by the restart.
        ShowAds.Instance.lcAdmobBanner = "";
        Run("send GameScene RestartGame true", "frames 1");
        Assert.Equal("admob-banner-unit", ShowAds.Instance.lcAdmobBanner);
        AdsScript.showChartboost();
        AdsScript.ShowLeadboltInterstitial();
        string log = Log();
        Assert.DoesNotContain("initialise ads", log);
        Assert.Contains("ShowAds: Chartboost", log);
        Assert.Contains("ShowAds: Leadbolt interstitial leadbolt-interstitial-unit", log);
    }

    [Fact]
    public void TheEncouragingTextsEventsHideTheTextsAndPlayTheirSound()
    {
        Start();
        Play();
        Run("hold 40", "hit bottle 10", "send EncouragingTexts ChangeAnimBool");
        Assert.False(Get<Animator>("EncouragingTexts").GetBool("scaleText"));
        Assert.All(Find("EncouragingTexts").transform.Cast<Transform>(), t => Assert.False(t.GetComponent<Image>().enabled));
        Log();
        Run("send EncouragingTexts PlayTextSound");
        Assert.Contains("Sound: EncouragingTexts", Log());
        // Once muted, the text sound logs nothing.
        Run("send GameScene SoundTurnOnOff", "send EncouragingTexts PlayTextSound");
        Assert.DoesNotContain("Sound:", Log());
    }

    [Fact]
    public void ThePlatformSpinsAtItsSpeedAboutZ()
    {
        Start();
        Transform platform = Find("SpinningPlatform").transform;
        Quaternion before = platform.localRotation;
        Run("frames 60");
        // Compares the z turn over 60 frames against 90 degrees to one decimal place.
        Assert.Equal(90f, (Quaternion.Inverse(before) * platform.localRotation).eulerAngles.z, 1);
    }
}
