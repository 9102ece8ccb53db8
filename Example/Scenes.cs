// The build's two scenes, built in code as the editor would have saved them: 0 is the game scene, 1 is "ShooterStore".
// Art is blank: colours, blank sprites and textures, plain materials.
using System;
using System.Linq;
using System.Reflection;
using EZCameraShake;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// One order shared by the gun's shooter children, the store's platforms and the "UnlockStatus"
    /// preference keys, so index i means the same shooter in each.
    /// </summary>
    public static readonly string[] ShooterNames = { "FlowerCannon", "HoverShooter", "HenShooter", "PenguinShooter", "TurtleShooter" };

    public static void Register()
    {
        SceneManager.AddScene("Game", BuildGame);
        SceneManager.AddScene("ShooterStore", BuildStore);
    }

    /// <summary>
    /// Builds the UI under the canvas, then the materials, palettes, rods and obstacles, then the
    /// gun and its prefabs, and finally the loose root objects. Public GameScript fields are
    /// assigned directly and private ones through Set.
    /// </summary>
    static void BuildGame()
    {
        GameObject canvas = UI("Canvas", null);
        GameObject game = Make("GameScene", null);
        GameScript gs = game.AddComponent<GameScript>();
        gs.bg = UI("bg", canvas, typeof(Image)).GetComponent<Image>();
        gs.blackOverlay = UI("blackOverlay", canvas, typeof(Image));
        gs.levelBg = UI("levelBg", canvas, typeof(Image));
        // Parented to levelBg, so it hides whenever levelBg is hidden.
        gs.LevelCountText = UI("LevelCountText", gs.levelBg, typeof(TextMeshProUGUI));
        gs.MainLevelText = Label("MainLevelText", canvas, "Current level");
        gs.LevelNumberText = Label("LevelNumberText", canvas, "");
        gs.BestScoreText = Label("BestScoreText", canvas, "BEST");
        gs.BestCountText = Label("BestCountText", canvas, "");
        gs.guideText = Label("guideText", canvas, "Hold to shoot");
        gs.MainScoreText = Label("MainScoreText", canvas, "Score");
        // Not stored on the script, so this one and BottleCountText can only be reached by name.
        UI("ScoreCountTextPro", canvas, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>().text = "00";
        Label("BottleCountText", canvas, "00");
        gs.playBtn = UI("playBtn", canvas, typeof(Image), typeof(Button));
        Set(gs, "shopBtn", UI("shopBtn", canvas, typeof(Image), typeof(Button)));
        GameObject soundBtn = UI("soundBtn", canvas, typeof(Image), typeof(Button));
        Set(gs, "soundBtn", soundBtn);
        gs.SoundBtnImg = soundBtn.GetComponent<Image>();
        // Named sprites let the mute state be read back as the sound button's sprite name.
        gs.MuteImg = new Sprite { name = "MuteImg" };
        gs.UnmuteImg = new Sprite { name = "UnmuteImg" };
        gs.botBtns = UI("botBtns", canvas);
        // Hidden objects start inactive, so the game has to turn them on.
        gs.FireBtn = Hidden(UI("FireBtn", canvas, typeof(Image), typeof(Button)));
        gs.restartBtn = Hidden(UI("restartBtn", canvas, typeof(Image), typeof(Button)));
        gs.continueBtn = Hidden(UI("continueBtn", canvas, typeof(Image), typeof(Button)));
        // Under continueBtn, so it shows and hides with that button.
        gs.ChanceTime = UI("ChanceTime", gs.continueBtn, typeof(Image)).GetComponent<Image>();
        gs.LevelPassText = Hidden(Label("LevelPassText", canvas, "Level Passed"));
        gs.LevelFailText = Hidden(Label("LevelFailText", canvas, "Level Failed"));
        gs.PercentageText = Hidden(Label("PercentageText", canvas, ""));
        gs.NextLevelBtn = Hidden(UI("NextLevelBtn", canvas, typeof(Image), typeof(Button)));
        gs.RateMenu = Hidden(UI("RateMenu", canvas, typeof(Image)));
        Set(gs, "unlockPopUp", Hidden(Label("unlockPopUp", canvas, "New shooter unlocked!")));
        // The dialogue's labels are active while the dialogue itself is inactive, so they appear
        // as soon as it is shown.
        GameObject dialogue = Hidden(UI("LevelCompleteDialogue", canvas, typeof(Image)));
        foreach (string name in new[] { "BestText", "ScoreText", "LevelText" })
            Label(name, dialogue, "");
        foreach (string name in new[] { "NextButton", "ShareButton" })
            Hidden(UI(name, dialogue, typeof(Image), typeof(Button)));
        Set(gs, "LevelCompleteDialogue", dialogue);
        GameObject texts = UI("EncouragingTexts", canvas, typeof(Animator), typeof(AudioSource), typeof(textAnim));
        // The text sound plays from the same object's AudioSource.
        texts.GetComponent<textAnim>().tSound = texts.GetComponent<AudioSource>();
        foreach (string word in new[] { "Great", "Awesome", "Amazing", "Perfect", "Superb" })
            UI(word, texts, typeof(Image)).GetComponent<Image>().enabled = false;
        // Red with zero alpha, so the overlay starts invisible; its alpha is what the tests read
        // as heat.
        UI("heatOverlay", canvas, typeof(Image)).GetComponent<Image>().color = new Color(1, 0, 0, 0);
        GameObject meterCanvas = UI("MeterCanvas", canvas);
        Image meter = UI("meter", meterCanvas, typeof(Image)).GetComponent<Image>();
        meter.fillAmount = 0;

        // Field assignment follows this order: indices 0 to 6 go to single fields and 7 and 8 form
        // particleMats, so reordering the string moves materials between fields.
        Material[] mats = "bottleMat bottleMat1 mainPlatformMat PlatformMat PoleMat bottleCapMat bottleCapMat1 particleMat particleMat1"
            .Split(' ').Select(n => new Material { name = n }).ToArray();
        gs.bottleMat = mats[0];
        gs.bottleMat1 = mats[1];
        gs.mainPlatformMat = mats[2];
        gs.PlatformMat = mats[3];
        gs.PoleMat = mats[4];
        gs.bottleCapMat = mats[5];
        gs.bottleCapMat1 = mats[6];
        gs.particleMats = mats.Skip(7).ToArray();
        // Each palette holds ten colours, and the palettes differ only in their green channel.
        gs.bottleColors = Colors(0.2f);
        gs.backgroundColors = Colors(0.4f);
        gs.mainPlatformColors = Colors(0.6f);
        gs.platformColors = Colors(0.8f);
        gs.poleColors = Colors(1f);
        gs.BottleSprites = Enumerable.Range(0, 10).Select(i => new Sprite { name = "bottle" + i, texture = new Texture2D(1, 1) { name = "bottle" + i } }).ToArray();
        gs.bottleBreakParticles = Make("bottleBreakParticles", null, typeof(ParticleSystem));
        gs.Stages = Make("Stages", null);
        gs.rod = new[] { Rod(gs.Stages, 0, gs.bottleMat), Rod(gs.Stages, 1, gs.bottleMat) };
        // Index 8 is the boss bottle, because Rod adds platforms 0 to 7 before it.
        gs.BossBottle = gs.rod[0].transform.GetChild(8).gameObject;
        gs.BossBottle1 = gs.rod[1].transform.GetChild(8).gameObject;
        // Fifteen single and five double obstacles per set, two sets of each.
        gs.SingleObstacles = Obstacles("SingleObstacles", 15, false);
        gs.SingleObstacles1 = Obstacles("SingleObstacles1", 15, false);
        gs.DoubleObstacles = Obstacles("DoubleObstacles", 5, true);
        gs.DoubleObstacles1 = Obstacles("DoubleObstacles1", 5, true);

        // Host.Hit looks for live projectiles among this object's children.
        GameObject gun = Make("gun", game, typeof(GunScript), typeof(Animator));
        GunScript gunScript = gun.GetComponent<GunScript>();
        gs.Gun = gun.transform;
        gunScript.barrelEnd = Make("barrelEnd", gun).transform;
        gunScript.meter = meter;
        gunScript.MegaFire = gs.FireBtn;
        Set(gunScript, "light1", Make("light1", gun));
        Set(gunScript, "light2", Make("light2", gun));
        Set(gunScript, "MeterCanvas", meterCanvas);
        GameObject particles = Make("PartclesParent", gun);
        Set(gunScript, "PartclesParent", particles);
        GameObject underFire = Make("underFire_p", particles, typeof(ParticleSystem));
        Make("flames", underFire, typeof(ParticleSystem));
        Make("sparks", underFire, typeof(ParticleSystem));
        // One shooter model per name, all under the gun and in ShooterNames order.
        Set(gs, "Shooters", ShooterNames.Select(n => Make(n, gun, typeof(MeshRenderer))).ToArray());
        // Both prefabs stay out of the scene roots, so Find only ever sees their clones; the Blast
        // prefab has no renderer.
        gunScript.bulletPrefab = Prefab("bullet", "bullet", typeof(BulletScript), typeof(Rigidbody), typeof(MeshRenderer), typeof(TrailRenderer));
        Make("bulletEffect", gunScript.bulletPrefab, typeof(ParticleSystem), typeof(AudioSource));
        gunScript.blastPrefab = Prefab("Blast", "Blast", typeof(BulletScript), typeof(Rigidbody));

        // Zero scale keeps this object present but invisible.
        Make("transparentBottle", null).transform.localScale = Vector3.zero;
        foreach (string name in new[] { "glass1", "wood1", "wood2" })
            Make(name, null, typeof(AudioSource));
        foreach (string name in new[] { "coins_p", "bigBlast_p" })
            Make(name, null, typeof(ParticleSystem), typeof(AudioSource));
        // The shake tests compare this position before and after a blast.
        Make("Main Camera", null, typeof(CameraShaker), typeof(TakeScreenshot)).transform.localPosition = new Vector3(0, 3, -10);
        GameObject ads = Make("Ads", null, typeof(AdsScript), typeof(GoogleMobileAdsDemoScript));
        // The "Ads" tag lets the object be found by tag.
        ads.tag = "Ads";
        AdsScript adsScript = ads.GetComponent<AdsScript>();
        // These ids appear in the ads log lines, and one test expects the banner id handed on
        // again after a restart.
        adsScript.AdmobBanner = "admob-banner-unit";
        adsScript.AdmobInterstitial = "admob-interstitial-unit";
        adsScript.LeadboltAlert = "leadbolt-alert-unit";
        adsScript.LeadboltInterstitial = "leadbolt-interstitial-unit";
        ads.GetComponent<GoogleMobileAdsDemoScript>().adUnitId = "admob-rewarded-unit";
        // The spin test expects a turn of 90 degrees about z over 60 frames at this speed.
        Set(Make("SpinningPlatform", null, typeof(RotatePlatform)).GetComponent<RotatePlatform>(), "RotationSpeed", 90f);
    }

    // A rod of 8 platforms of 16 bottles, the boss bottle on top, starting low so that it rises after Play.
    static GameObject Rod(GameObject stages, int stage, Material bottleMat)
    {
        GameObject stageObject = Make("Stage" + (stage + 1), stages);
        stageObject.transform.localPosition = new Vector3(stage * 20, 0, 0);
        GameObject rod = Make("rod" + stage, stageObject, typeof(Collider));
        rod.tag = "pole";
        rod.transform.localPosition = new Vector3(0, -4, 0);
        for (int p = 0; p < 8; p++)
        {
            GameObject platform = Make("platform" + p, rod, typeof(Collider));
            platform.tag = "platform";
            platform.transform.localPosition = new Vector3(0, p, 0);
            for (int b = 0; b < 16; b++)
            {
                GameObject bottle = Make("bottle" + b, platform, typeof(Collider), typeof(MeshRenderer));
                bottle.tag = "bottle";
                // Sixteen bottles are spaced 22.5 degrees apart on a radius of 1 at height 0.5;
                // bottle 4 turns (0, 0.5, 1) by 90 degrees to (1, 0.5, 0).
                bottle.transform.localPosition = Quaternion.Euler(0, b * 22.5f, 0) * new Vector3(0, 0.5f, 1);
                bottle.GetComponent<MeshRenderer>().sharedMaterials = new[] { bottleMat };
                Make("breakEffect", bottle, typeof(ParticleSystem), typeof(AudioSource));
            }
        }
        GameObject boss = Make("BossBottle", rod, typeof(Collider), typeof(MeshRenderer));
        boss.tag = "BossBottle";
        boss.transform.localPosition = new Vector3(0, 8.18f, 0);
        // Each boss gets its own material instead of the shared bottle material.
        boss.GetComponent<MeshRenderer>().sharedMaterials = new[] { new Material { name = "bossMat" + stage } };
        return rod;
    }

    // Inactive obstacles under a parent below y 0; a double one has two parts. Each leaf is an "Obstacle" with a Collider.
    static GameObject[] Obstacles(string parentName, int count, bool twoParts)
    {
        GameObject parent = Make(parentName, null);
        parent.transform.localPosition = new Vector3(0, -4, 0);
        GameObject[] obstacles = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            obstacles[i] = Hidden(Make(parentName + "_" + i, parent));
            foreach (GameObject leaf in twoParts ? new[] { Make("part0", obstacles[i]), Make("part1", obstacles[i]) } : new[] { obstacles[i] })
            {
                leaf.tag = "Obstacle";
                leaf.AddComponent<Collider>();
            }
        }
        return obstacles;
    }

    /// <summary>
    /// Five platforms ring the store at radius 5. Each holds its shooter model, which carries a
    /// child named by the platform index times 20.
    /// </summary>
    static void BuildStore()
    {
        GameObject canvas = UI("Canvas", null);
        GameObject store = Make("Store", null);
        GameObject[] platforms = new GameObject[ShooterNames.Length];
        for (int i = 0; i < platforms.Length; i++)
        {
            platforms[i] = Make("platform" + (i + 1), store);
            // Each step turns by -72 degrees, so the five platforms cover a full circle: platform
            // 2 sits at -72 degrees and platform 5 at -288.
            platforms[i].transform.localPosition = Quaternion.Euler(0, -72 * i, 0) * new Vector3(0, 0, -5);
            Make((i * 20).ToString(), Make(ShooterNames[i], platforms[i], typeof(MeshRenderer)));
        }
        GameObject manager = Make("StoreManager", null, typeof(Swipe), typeof(SwipeTest));
        SwipeTest swipeTest = manager.GetComponent<SwipeTest>();
        swipeTest.swipeControls = manager.GetComponent<Swipe>();
        Set(swipeTest, "Store", store);
        foreach (string name in new[] { "LeftBtn", "RightBtn", "SelectBtn" })
        {
            GameObject button = UI(name, canvas, typeof(Image), typeof(Button));
            // The left and right buttons are labelled "<" and ">", while Select has an empty
            // label.
            Label("Text", button, name == "LeftBtn" ? "<" : name == "RightBtn" ? ">" : "");
            Set(swipeTest, name, button.GetComponent<Button>());
        }
        Set(swipeTest, "AllShooters", platforms);
        // The same key names that Host.Show prints.
        Set(swipeTest, "ShooterUnlockStatus", ShooterNames.Select(n => n + "UnlockStatus").ToArray());
        LevelLoader loader = Make("LevelLoader", null, typeof(LevelLoader)).GetComponent<LevelLoader>();
        // The slider and the progress text live under the hidden loading screen, so they appear
        // only together with it.
        GameObject loadingScreen = Hidden(UI("loadingScreen", canvas, typeof(Image)));
        Set(loader, "loadingScreen", loadingScreen);
        Set(loader, "slider", UI("slider", loadingScreen, typeof(Slider)).GetComponent<Slider>());
        Set(loader, "progressText", Label("progressText", loadingScreen, "").GetComponent<Text>());
    }

    // A new child sits at its parent's origin, as in the editor.
    static GameObject Make(string name, GameObject parent, params Type[] components)
    {
        // Callers set localPosition after Make returns, so zeroing the child here never overrides
        // their placement; roots keep whatever the constructor gives them.
        GameObject go = new GameObject(name, components);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
        }
        return go;
    }

    static GameObject UI(string name, GameObject parent, params Type[] components)
    {
        // RectTransform is added after the requested components.
        return Make(name, parent, components.Append(typeof(RectTransform)).ToArray());
    }

    static GameObject Label(string name, GameObject parent, string text)
    {
        GameObject label = UI(name, parent, typeof(Text));
        label.GetComponent<Text>().text = text;
        return label;
    }

    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    // A prefab is an asset, not in the scene: only its clones are.
    static GameObject Prefab(string name, string tag, params Type[] components)
    {
        // The tag is set as the object is created, before it is taken out of the scene roots.
        GameObject prefab = new GameObject(name, components) { tag = tag };
        Engine.roots.Remove(prefab);
        return prefab;
    }

    // Private [SerializeField] fields are set as Unity's serializer does.
    static void Set(object target, string field, object value)
    {
        // A misspelt field name makes GetField return null, so the SetValue call throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    static Color[] Colors(float green)
    {
        // With i running from 0 to 9, red rises as blue falls: i=0 gives (0, g, 1), i=5 gives
        // (0.5, g, 0.5) and i=9 gives (0.9, g, 0.1).
        return Enumerable.Range(0, 10).Select(i => new Color(i / 10f, green, 1 - i / 10f)).ToArray();
    }
}
