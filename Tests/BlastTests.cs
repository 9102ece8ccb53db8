/*
 * Checks the heat meter and the blast shot: the meter filling while holding after bottle hits,
 * draining when released, and arming the fire button; the blast clearing a platform once, damaging
 * the boss and making obstacles passable; and trigger obstacles being removed. Every test starts
 * and plays the game, drives it with host commands and frames, and then asserts on the manager's
 * state, the script's objects and named UI.
 */
using System.Linq;
using EZCameraShake;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class BlastTests
{
    static Image Meter { get { return Get<Image>("meter"); } }
    /// <summary>
    /// Heat is the overlay's alpha, not a separate value.
    /// </summary>
    static float Heat { get { return Get<Image>("heatOverlay").color.a; } }

    [Fact]
    public void AFullMeterArmsTheBlastThatClearsThePlatformAndMovesOn()
    {
        Start(("LevelCount", 2));
        Play();
        Run("hold 20", "hit bottle 3", "hold 60");
        Assert.Equal(1f, Meter.fillAmount);
        Assert.True(Heat > 0.3f && Get<ParticleSystem>("underFire_p").isPlaying);
        Assert.True(State.MeterFilled && Script.FireBtn.activeSelf && Script.FireBtn.GetComponent<Button>().interactable);
        Vector3 camera = Find("Main Camera").transform.localPosition;
        Run("send gun FireBig");
        // Firing the blast empties the meter and the heat, hides the fire button and leaves no
        // bullets.
        Assert.Equal((0f, 0f, false, 0), (Meter.fillAmount, Heat, Script.FireBtn.activeSelf, Bullets));
        // Every obstacle becomes a trigger, so the blast passes through them.
        Assert.All(GameObject.FindGameObjectsWithTag("Obstacle"), o => Assert.True(o.GetComponent<Collider>().isTrigger));
        Run("frames 10");
        Assert.NotNull(Find("Blast(Clone)"));
        Assert.NotEqual(camera, Find("Main Camera").transform.localPosition);
        Assert.True(State.isAllowed);
        // The blast's contact completes the platform, bringing the count to 16.
        Run("hit bottle");
        Assert.Equal((32, 16), (State.score, State.bottleCount));
        Assert.Equal("32", Text("ScoreCountTextPro"));
        Assert.True(State.fromBlast);
        Run("frames 120");
        Assert.Equal(1, State.currentPlatform);
        Assert.False(GameObject.FindGameObjectWithTag("Obstacle").GetComponent<Collider>().isTrigger);
        Assert.True(State.isAllowed);
        // The camera shake has ended and the camera is back where it started.
        Assert.Equal(camera, Find("Main Camera").transform.localPosition);
    }

    [Fact]
    public void TheMeterFillsOnlyOnBottlesAndDrainsOnlyWhenNotFull()
    {
        Start();
        Play();
        Run("hold 20");
        Assert.Equal(0f, Meter.fillAmount);
        Run("hit bottle", "hold 20");
        float held = Meter.fillAmount, heat = Heat;
        Assert.True(held > 0.4f);
        Run("frames 60");
        Assert.True(Meter.fillAmount < held && Heat < heat);
        Assert.False(Get<ParticleSystem>("underFire_p").isPlaying);
        Run("hold 60", "frames 100");
        Assert.Equal(1f, Meter.fillAmount);
    }

    [Fact]
    public void OnlyABlastsFirstContactClearsAndAnOffCountMovesNothing()
    {
        Start();
        Play();
        Run("hold 20", "hit bottle 3");
        // With alreadyRun set, the blast's contact changes nothing, and the count stays at the 3
        // hits.
        State.alreadyRun = true;
        Run("send gun FireBig", "frames 10", "hit bottle");
        Assert.Equal(3, State.bottleCount);
        State.alreadyRun = false;
        GameObject nextBottle = Script.rod[0].transform.GetChild(1).GetChild(0).gameObject;
        Find("Blast(Clone)").SendMessage("OnCollisionEnter", new Collision(nextBottle));
        Run("frames 90");
        // The contact adds a full platform: 3 + 16 = 19. The platform index stays 0 because the
        // contact was with a bottle on platform 1.
        Assert.Equal(19, State.bottleCount);
        Assert.Equal(0, State.currentPlatform);
    }

    [Fact]
    public void ABlastOnTheBossAddsTenHitsAndBeatsItAtTwentyFive()
    {
        Start();
        Play();
        Run("send gun FireBig", "frames 10", "hit boss");
        Assert.Equal((10, 50, 0), (State.bossBottleHitCount, State.score, State.stageCount));
        // Twenty hits plus the blast's ten make 30, which passes the limit of 25, so the stage
        // advances.
        State.bossBottleHitCount = 20;
        Run("send gun FireBig", "frames 10", "hit boss");
        Assert.Equal((1, 32, 100), (State.stageCount, State.bottleCount, State.score));
        Assert.False(Script.BossBottle.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void WhatPassesATriggerObstacleRemovesIt()
    {
        Start();
        Play();
        GameObject obstacle = GameObject.FindGameObjectWithTag("Obstacle");
        obstacle.GetComponent<Collider>().isTrigger = true;
        Run("hold 20", "hit obstacle");
        Assert.Null(GameObject.FindGameObjectsWithTag("Obstacle").FirstOrDefault(o => o == obstacle));
        Assert.True(State.isAllowed);
    }
}
