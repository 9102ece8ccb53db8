using UnityEngine;
using Xunit;
using static Game;

public class StartTests
{
    [Fact]
    public void TheFirstFrameShowsTheStartScreenOfTheSavedLevel()
    {
        Start(("HighScore", 120));
        Assert.Equal("LEVEL 1", Text("LevelCountText"));
        Assert.Equal("LEVEL 1", Text("LevelNumberText"));
        Assert.Equal("120", Text("BestCountText"));
        Assert.Equal("UnmuteImg", Script.SoundBtnImg.sprite.name);
        Assert.NotNull(Find("FlowerCannon"));
        Assert.All(new[] { "HoverShooter", "HenShooter", "PenguinShooter", "TurtleShooter" }, n => Assert.Null(Find(n)));
        Assert.Equal(Script.backgroundColors[0], Script.bg.color);
        Assert.Same(Script.BottleSprites[0].texture, Script.bottleMat.mainTexture);
        Assert.Same(Script.BottleSprites[2].texture, Script.BossBottle1.GetComponent<MeshRenderer>().sharedMaterials[0].mainTexture);
        Assert.True(Active(Script.SingleObstacles[0]) && Active(Script.SingleObstacles1[0]));
        Assert.Contains("progression Start game", Log());
    }

    [Fact]
    public void ALevelAbove20KeepsItsDrawnColoursAndObstaclesOnARestart()
    {
        Start(("LevelCount", 25));
        Color background = Script.bg.color;
        string bottles = Script.bottleMat.mainTexture.name;
        string obstacle = GameObject.FindGameObjectWithTag("Obstacle").name;
        Run("send GameScene RestartGame true", "frames 2");
        Assert.Equal("LEVEL 25", Text("LevelNumberText"));
        Assert.Equal(background, Script.bg.color);
        Assert.Equal(bottles, Script.bottleMat.mainTexture.name);
        Assert.Equal(obstacle, GameObject.FindGameObjectWithTag("Obstacle").name);
    }
}
