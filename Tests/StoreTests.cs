using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class StoreTests
{
    static string Label { get { return Find("SelectBtn").transform.GetChild(0).GetComponent<Text>().text; } }
    static Color Colour { get { return Get<Image>("SelectBtn").color; } }

    [Fact]
    public void TheCarouselTurnsToEachShooterAndShowsItsUnlockState()
    {
        Start();
        Run("send GameScene OpenStoreFunction", "frames 2");
        Assert.Equal(("Selected", Color.green), (Label, Colour));
        Assert.Equal(1, PlayerPrefs.GetInt("FlowerCannonUnlockStatus"));
        Assert.True(PlayerPrefs.HasKey("TurtleShooterUnlockStatus"));
        Run("send StoreManager GoRight");
        Assert.False(Get<Button>("LeftBtn").interactable || Get<Button>("RightBtn").interactable || Get<Button>("SelectBtn").interactable);
        Run("frames 40");
        Assert.Equal(72f, Find("Store").transform.localRotation.eulerAngles.y, 2);
        Assert.True(Get<Button>("LeftBtn").interactable && Get<Button>("SelectBtn").interactable);
        Assert.Equal(("Clear 20 Levels", Color.red), (Label, Colour));
        Run("send StoreManager SelectShooter");
        Assert.Equal("FlowerCannon", PlayerPrefs.GetString("SelectedShooter"));
        Run("swipe right", "frames 40");
        Assert.Equal("Selected", Label);
        Run("send StoreManager GoLeft", "frames 40");
        Assert.Equal("Clear 80 Levels", Label);
    }

    [Fact]
    public void AnUnlockedShooterIsSelectedAndTheLoadingBarBringsTheGameBackWithIt()
    {
        Start(("LevelCount", 21));
        Run("send GameScene OpenStoreFunction", "frames 2", "send StoreManager GoRight", "frames 40");
        Assert.Equal(("Select", Color.white), (Label, Colour));
        Assert.Equal(1, PlayerPrefs.GetInt("HoverShooterUnlockStatus"));
        Run("send StoreManager SelectShooter");
        Assert.Equal(("Selected", Color.green), (Label, Colour));
        Assert.Equal("HoverShooter", PlayerPrefs.GetString("SelectedShooter"));
        Run("send LevelLoader LoadLevel 0");
        Assert.True(Find("loadingScreen").activeSelf);
        float value = Get<Slider>("slider").value;
        Run("frames 1");
        Assert.True(Get<Slider>("slider").value > value);
        Assert.Equal(Get<Slider>("slider").value * 100 + "%", Text("progressText"));
        Run("frames 10");
        Assert.NotNull(Find("HoverShooter"));
        Assert.Null(Find("FlowerCannon"));
        Assert.Equal(new Vector3(2.98f, 0.12f, 6.43f), Find("underFire_p").transform.GetChild(0).localPosition);
    }
}
