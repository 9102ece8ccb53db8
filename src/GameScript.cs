using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using TMPro;
#if UNITY_ADS
using UnityEngine.Advertisements;
#endif

public class GameScript : MonoBehaviour
{
	private bool showRodAnim;
	private bool isGameStarted;
	private bool isPlatformPositionChanged;
	private bool changingPlatformPosition;
	private float positionFactor;
	public float normalBottleDifference = 1f;
	public float bossBottleDifference = 1.176f;


	private float ChangeTime;
	private float ChangeDelay = 8f;
	private float RotationSpeed = 50f;
	private float[] RotSpeeds = new float[] { -50, -30, 30, 50 };


	[Header("Public Fields")]
	public GameObject FireBtn;
	public GameObject restartBtn;
	public GameObject blackOverlay;
	public GameObject guideText;
	public GameObject LevelCountText;
	public GameObject LevelNumberText;
	public GameObject MainLevelText;
	public GameObject BestScoreText;
	public GameObject BestCountText;
	public GameObject LevelPassText;
	public GameObject LevelFailText;
	public GameObject NextLevelBtn;
	public GameObject PercentageText;
	public GameObject MainScoreText;
	public GameObject BossBottle;
	public GameObject BossBottle1;


	public GameObject continueBtn;

	public Transform Gun;
	public GameObject RateMenu;
	private GameObject[]	allBottles;

	public GameObject Stages;

	public Image bg;
	public Image ChanceTime;

	public GameObject bottleBreakParticles;

	public Material bottleMat;
	public Material bottleMat1;
	public Material mainPlatformMat;
	public Material PlatformMat;
	public Material PoleMat;
	public Material bottleCapMat;
	public Material bottleCapMat1;

	[Header("Feb Update Fields")]
	public GameObject playBtn;
	[SerializeField] private GameObject shopBtn;
	[SerializeField] private GameObject soundBtn;
	public GameObject levelBg;
	public GameObject botBtns;
	public Image SoundBtnImg;
	public Sprite MuteImg;
	public Sprite UnmuteImg;

	[Header ("Arrays")]
	public GameObject[]		rod;
	public GameObject[] SingleObstacles;
	public GameObject[] DoubleObstacles;
	public GameObject[] SingleObstacles1;
	public GameObject[] DoubleObstacles1;
	public Color[]		bottleColors;
	public Color[]		backgroundColors;
	public Color[]		mainPlatformColors;
	public Color[]		platformColors;
	public Color[]		poleColors;
	public Material[]	particleMats;
	public Sprite[]		BottleSprites;


	private GameObject singleObstacle;
	private GameObject singleObstacle1;
	private GameObject doubleObstacle;
	private GameObject doubleObstacle1;
	private GameObject do1;
	private GameObject do1_1;
	private GameObject do2;
	private GameObject do2_1;
	private int randomObstacle;
	private bool isSingle;
	private bool isDouble;

	[Header("LevelCompleteDialogue")]
	[SerializeField] private GameObject LevelCompleteDialogue;

	[Header("Shooter Types")]
	[SerializeField] private GameObject[] Shooters;

	[SerializeField] private GameObject unlockPopUp;

	private int myBottleColor;
	private bool secondChance;

	void Awake ()
	{
		if (!PlayerPrefs.HasKey ("SoundsMute")) {
			PlayerPrefs.SetInt ("SoundsMute", 0);
		}

		if (PlayerPrefs.GetInt ("SoundsMute") == 0) {
			SoundBtnImg.sprite = UnmuteImg;
		} else if (PlayerPrefs.GetInt ("SoundsMute") == 1) {
			SoundBtnImg.sprite = MuteImg;
		}

		// shooter
		if (!PlayerPrefs.HasKey ("SelectedShooter")) {
			PlayerPrefs.SetString ("SelectedShooter", "FlowerCannon");
		}

		foreach (var item in Shooters) {
			if (item.name == PlayerPrefs.GetString ("SelectedShooter")) {
				item.SetActive (true);

				if (item.name == "FlowerCannon") {
					GameObject.Find ("underFire_p").transform.localPosition = new Vector3 (0.83f, 2.35f, 6.5f);
					GameObject.Find ("underFire_p").transform.GetChild (0).localPosition = new Vector3 (2.55f, 0.12f, 6.43f);
					GameObject.Find ("underFire_p").transform.GetChild (1).localPosition = new Vector3 (0.42f, 0.12f, 6.66f);

				} else if (item.name == "HoverShooter") {
					GameObject.Find ("underFire_p").transform.localPosition = new Vector3 (0.83f, 2.35f, 6.5f);
					GameObject.Find ("underFire_p").transform.GetChild (0).localPosition = new Vector3 (2.98f, 0.12f, 6.43f);
					GameObject.Find ("underFire_p").transform.GetChild (1).localPosition = new Vector3 (-0.14f, 0.12f, 6.66f);

				} else if (item.name == "HenShooter") {
					GameObject.Find ("underFire_p").transform.localPosition = new Vector3 (0.6f, 2.35f, 8.65f);
					GameObject.Find ("underFire_p").transform.GetChild (0).localPosition = new Vector3 (2.63f, 0.12f, 6.43f);
					GameObject.Find ("underFire_p").transform.GetChild (1).localPosition = new Vector3 (-0.16f, 0.12f, 6.66f);

				} else if (item.name == "PenguinShooter") {
					GameObject.Find ("underFire_p").transform.localPosition = new Vector3 (0.76f, 2.35f, 7.23f);
					GameObject.Find ("underFire_p").transform.GetChild (0).localPosition = new Vector3 (2.22f, 0.12f, 6.43f);
					GameObject.Find ("underFire_p").transform.GetChild (1).localPosition = new Vector3 (0.34f, 0.12f, 6.66f);

				} else if (item.name == "TurtleShooter") {
					GameObject.Find ("underFire_p").transform.localPosition = new Vector3 (0.7f, 2.35f, 7.97f);
					GameObject.Find ("underFire_p").transform.GetChild (0).localPosition = new Vector3 (2.51f, 0.12f, 6.43f);
					GameObject.Find ("underFire_p").transform.GetChild (1).localPosition = new Vector3 (-0.11f, 0.12f, 6.66f);
				}

				GameObject.Find ("underFire_p").transform.localRotation = Quaternion.Euler (0, -186f, 0);
				GameObject.Find ("underFire_p").transform.GetChild(0).localRotation = Quaternion.Euler (-90f, 0, 0);
				GameObject.Find ("underFire_p").transform.GetChild(1).localRotation = Quaternion.Euler (-90f, 0, 0);



			} else {
				item.SetActive (false);
			}
		}
	}

	void Start ()
	{
		GameManager.Instance.GameStarted = true;
		GameAnalyticsSDK.GameAnalytics.Initialize ();
		GameAnalyticsSDK.GameAnalytics.NewProgressionEvent (GameAnalyticsSDK.GAProgressionStatus.Start, "game");
		GameManager.Instance.secondChance = false;

		if (!PlayerPrefs.HasKey ("LevelCount")) {
			PlayerPrefs.SetInt ("LevelCount", 1);
		}
		if (PlayerPrefs.HasKey ("LevelCount")) {
			GameManager.Instance.LevelCount = PlayerPrefs.GetInt ("LevelCount");
		}

		if (!PlayerPrefs.HasKey ("IsRated")) {
			PlayerPrefs.SetInt ("IsRated", 0);
		}

		LevelCountText.GetComponent<TextMeshProUGUI> ().text = "LEVEL " + GameManager.Instance.LevelCount.ToString ();
		LevelNumberText.GetComponent<Text> ().text = "LEVEL " + GameManager.Instance.LevelCount.ToString ();
		BestCountText.GetComponent<Text> ().text = PlayerPrefs.GetInt ("HighScore", 0).ToString ();
		allBottles = GameObject.FindGameObjectsWithTag ("bottle");
		ChoosingDifficulty ();

		HideUnlockPopUp ();
	}

	void StartGame ()
	{
		BestScoreText.SetActive (false);
		BestCountText.SetActive (false);
		MainLevelText.SetActive (false);
		LevelNumberText.SetActive (false);
		guideText.SetActive (false);
		blackOverlay.SetActive (false);

		Invoke ("StartRodAnim", 1f);
	}

	void ChoosingDifficulty()
	{
		if(GameManager.Instance.LevelCount <= 7 || GameManager.Instance.LevelCount == 18 || GameManager.Instance.LevelCount == 19)
		{
			isSingle = true;
			isDouble = false;

			switch (GameManager.Instance.LevelCount) {
			case 1:
				randomObstacle = 0;

				bg.color = backgroundColors [0];
				mainPlatformMat.color = mainPlatformColors [0];
				PlatformMat.color = platformColors [0];
				PoleMat.color = poleColors [0];

				bottleMat.mainTexture = BottleSprites [0].texture;
				bottleMat1.mainTexture = BottleSprites [2].texture;

				BossBottle.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat.mainTexture;
				BossBottle1.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat1.mainTexture;

				myBottleColor = 2;

				foreach (Material item in particleMats) {
					item.color = bottleColors [0];
				}
				break;
			case 2:
				randomObstacle = 3;

				bg.color = backgroundColors [1];
				mainPlatformMat.color = mainPlatformColors [1];
				PlatformMat.color = platformColors [1];
				PoleMat.color = poleColors [1];

				bottleMat.mainTexture = BottleSprites [1].texture;
				bottleMat1.mainTexture = BottleSprites [3].texture;

				BossBottle.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat.mainTexture;
				BossBottle1.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat1.mainTexture;

				myBottleColor = 3;

				foreach (Material item in particleMats)
				{
					item.color = bottleColors[1];
				}
				break;
			case 3:
				randomObstacle = 9;

				bg.color = backgroundColors [2];
				mainPlatformMat.color = mainPlatformColors [2];
				PlatformMat.color = platformColors [2];
				PoleMat.color = poleColors [2];

				bottleMat.mainTexture = BottleSprites [2].texture;
				bottleMat1.mainTexture = BottleSprites [4].texture;

				BossBottle.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat.mainTexture;
				BossBottle1.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat1.mainTexture;

				myBottleColor = 4;

				foreach (Material item in particleMats)
				{
					item.color = bottleColors[2];
				}
				break;
			case 4:
				randomObstacle = 1;

				bg.color = backgroundColors [3];
				mainPlatformMat.color = mainPlatformColors [3];
				PlatformMat.color = platformColors [3];
				PoleMat.color = poleColors [3];

				bottleMat.mainTexture = BottleSprites [3].texture;
				bottleMat1.mainTexture = BottleSprites [5].texture;

				BossBottle.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat.mainTexture;
				BossBottle1.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat1.mainTexture;

				myBottleColor = 5;

				foreach (Material item in particleMats)
				{
					item.color = bottleColors[3];
				}
				break;
			case 5:
				randomObstacle = 4;

				bg.color = backgroundColors [4];
				mainPlatformMat.color = mainPlatformColors [4];
				PlatformMat.color = platformColors [4];
				PoleMat.color = poleColors [4];

				bottleMat.mainTexture = BottleSprites [4].texture;
				bottleMat1.mainTexture = BottleSprites [6].texture;

				BossBottle.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat.mainTexture;
				BossBottle1.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat1.mainTexture;

				myBottleColor = 6;

				foreach (Material item in particleMats) {
					item.color = bottleColors [4];
				}
				break;
			case 6:
				randomObstacle = 10;

				bg.color = backgroundColors [5];
				mainPlatformMat.color = mainPlatformColors [5];
				PlatformMat.color = platformColors [5];
				PoleMat.color = poleColors [5];

				bottleMat.mainTexture = BottleSprites [5].texture;
				bottleMat1.mainTexture = BottleSprites [7].texture;

				BossBottle.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat.mainTexture;
				BossBottle1.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat1.mainTexture;

				myBottleColor = 7;

				foreach (Material item in particleMats) {
					item.color = bottleColors [5];
				}
				break;
			case 7:
				randomObstacle = 12;

				bg.color = backgroundColors [6];
				mainPlatformMat.color = mainPlatformColors [6];
				PlatformMat.color = platformColors [6];
				PoleMat.color = poleColors [6];

				bottleMat.mainTexture = BottleSprites [6].texture;
				bottleMat1.mainTexture = BottleSprites [8].texture;

				BossBottle.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat.mainTexture;
				BossBottle1.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat1.mainTexture;

				myBottleColor = 8;

				foreach (Material item in particleMats) {
					item.color = bottleColors [6];
				}
				break;
			case 18:
				randomObstacle = 13;

				bg.color = backgroundColors [7];
				mainPlatformMat.color = mainPlatformColors [7];
				PlatformMat.color = platformColors [7];
				PoleMat.color = poleColors [7];

				bottleMat.mainTexture = BottleSprites [7].texture;
				bottleMat1.mainTexture = BottleSprites [9].texture;

				BossBottle.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat.mainTexture;
				BossBottle1.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat1.mainTexture;

				myBottleColor = 9;

				foreach (Material item in particleMats) {
					item.color = bottleColors [7];
				}
				break;
			case 19:
				randomObstacle = 14;

				bg.color = backgroundColors [8];
				mainPlatformMat.color = mainPlatformColors [8];
				PlatformMat.color = platformColors [8];
				PoleMat.color = poleColors [8];

				bottleMat.mainTexture = BottleSprites [8].texture;
				bottleMat1.mainTexture = BottleSprites [0].texture;

				BossBottle.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat.mainTexture;
				BossBottle1.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat1.mainTexture;

				myBottleColor = 0;

				foreach (Material item in particleMats) {
					item.color = bottleColors [8];
				}

				break;
			default:
				break;
			}
			ActivateSingleObstacle ();
		}

		if(GameManager.Instance.LevelCount >= 11 && GameManager.Instance.LevelCount <= 16)
		{
			isSingle = true;
			isDouble = false;
			switch (GameManager.Instance.LevelCount) {
			case 11:
				randomObstacle = 7;

				bg.color = backgroundColors [9];
				mainPlatformMat.color = mainPlatformColors [9];
				PlatformMat.color = platformColors [9];
				PoleMat.color = poleColors [9];

				bottleMat.mainTexture = BottleSprites [9].texture;
				bottleMat1.mainTexture = BottleSprites [1].texture;

				BossBottle.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat.mainTexture;
				BossBottle1.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat1.mainTexture;

				myBottleColor = 1;

				foreach (Material item in particleMats) {
					item.color = bottleColors [9];
				}
				break;
			case 12:
				randomObstacle = 2;

				bg.color = backgroundColors [0];
				mainPlatformMat.color = mainPlatformColors [0];
				PlatformMat.color = platformColors [0];
				PoleMat.color = poleColors [0];

				bottleMat.mainTexture = BottleSprites [0].texture;
				bottleMat1.mainTexture = BottleSprites [2].texture;

				BossBottle.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat.mainTexture;
				BossBottle1.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat1.mainTexture;

				myBottleColor = 2;

				foreach (Material item in particleMats) {
					item.color = bottleColors [0];
				}
				break;
			case 13:
				randomObstacle = 5;

				bg.color = backgroundColors [1];
				mainPlatformMat.color = mainPlatformColors [1];
				PlatformMat.color = platformColors [1];
				PoleMat.color = poleColors [1];

				bottleMat.mainTexture = BottleSprites [1].texture;
				bottleMat1.mainTexture = BottleSprites [3].texture;

				BossBottle.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat.mainTexture;
				BossBottle1.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat1.mainTexture;

				myBottleColor = 3;

				foreach (Material item in particleMats) {
					item.color = bottleColors [1];
				}
				break;
			case 14:
				randomObstacle = 6;

				bg.color = backgroundColors [2];
				mainPlatformMat.color = mainPlatformColors [2];
				PlatformMat.color = platformColors [2];
				PoleMat.color = poleColors [2];

				bottleMat.mainTexture = BottleSprites [2].texture;
				bottleMat1.mainTexture = BottleSprites [4].texture;

				BossBottle.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat.mainTexture;
				BossBottle1.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat1.mainTexture;

				myBottleColor = 4;

				foreach (Material item in particleMats) {
					item.color = bottleColors [2];
				}
				break;
			case 15:
				randomObstacle = 8;

				bg.color = backgroundColors [3];
				mainPlatformMat.color = mainPlatformColors [3];
				PlatformMat.color = platformColors [3];
				PoleMat.color = poleColors [3];

				bottleMat.mainTexture = BottleSprites [3].texture;
				bottleMat1.mainTexture = BottleSprites [5].texture;

				BossBottle.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat.mainTexture;
				BossBottle1.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat1.mainTexture;

				myBottleColor = 5;

				foreach (Material item in particleMats) {
					item.color = bottleColors [3];
				}
				break;
			case 16:
				randomObstacle = 11;

				bg.color = backgroundColors [4];
				mainPlatformMat.color = mainPlatformColors [4];
				PlatformMat.color = platformColors [4];
				PoleMat.color = poleColors [4];

				bottleMat.mainTexture = BottleSprites [4].texture;
				bottleMat1.mainTexture = BottleSprites [6].texture;

				BossBottle.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat.mainTexture;
				BossBottle1.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat1.mainTexture;

				myBottleColor = 6;

				foreach (Material item in particleMats)
				{
					item.color = bottleColors[4];
				}
				break;
			default:
				Debug.Log(GameManager.Instance.LevelCount);
				break;
			}
			ActivateSingleObstacle ();
		}

		if (GameManager.Instance.LevelCount >= 8 && GameManager.Instance.LevelCount <= 10)
		{
			isSingle = false;
			isDouble = true;

			switch (GameManager.Instance.LevelCount)
			{
			case 8:
				randomObstacle = 2;

				bg.color = backgroundColors [5];
				mainPlatformMat.color = mainPlatformColors [5];
				PlatformMat.color = platformColors [5];
				PoleMat.color = poleColors [5];

				bottleMat.mainTexture = BottleSprites [5].texture;
				bottleMat1.mainTexture = BottleSprites [7].texture;

				BossBottle.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat.mainTexture;
				BossBottle1.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat1.mainTexture;

				myBottleColor = 7;

				foreach (Material item in particleMats)
				{
					item.color = bottleColors[5];
				}
				break;
			case 9:
				randomObstacle = 0;

				bg.color = backgroundColors [6];
				mainPlatformMat.color = mainPlatformColors [6];
				PlatformMat.color = platformColors [6];
				PoleMat.color = poleColors [6];

				bottleMat.mainTexture = BottleSprites [6].texture;
				bottleMat1.mainTexture = BottleSprites [8].texture;

				BossBottle.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat.mainTexture;
				BossBottle1.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat1.mainTexture;

				myBottleColor = 8;

				foreach (Material item in particleMats)
				{
					item.color = bottleColors[6];
				}
				break;
			case 10:
				randomObstacle = 1;

				bg.color = backgroundColors [7];
				mainPlatformMat.color = mainPlatformColors [7];
				PlatformMat.color = platformColors [7];
				PoleMat.color = poleColors [7];

				bottleMat.mainTexture = BottleSprites [7].texture;
				bottleMat1.mainTexture = BottleSprites [9].texture;

				BossBottle.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat.mainTexture;
				BossBottle1.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat1.mainTexture;

				myBottleColor = 9;

				foreach (Material item in particleMats)
				{
					item.color = bottleColors[7];
				}
				break;
			default:
				Debug.Log(GameManager.Instance.LevelCount);
				break;
			}

			ActivateDoubleObstacle ();
		}

		if (GameManager.Instance.LevelCount == 17 || GameManager.Instance.LevelCount == 20)
		{
			isSingle = false;
			isDouble = true;

			if (GameManager.Instance.LevelCount == 17) {
				randomObstacle = 4;

				bg.color = backgroundColors [8];
				mainPlatformMat.color = mainPlatformColors [8];
				PlatformMat.color = platformColors [8];
				PoleMat.color = poleColors [8];

				bottleMat.mainTexture = BottleSprites [8].texture;
				bottleMat1.mainTexture = BottleSprites [0].texture;
				myBottleColor = 0;

				BossBottle.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat.mainTexture;
				BossBottle1.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat1.mainTexture;

				foreach (Material item in particleMats) {
					item.color = bottleColors [8];
				}

			} else if (GameManager.Instance.LevelCount == 20) {
				randomObstacle = 3;

				bg.color = backgroundColors [9];
				mainPlatformMat.color = mainPlatformColors [9];
				PlatformMat.color = platformColors [9];
				PoleMat.color = poleColors [9];

				bottleMat.mainTexture = BottleSprites [9].texture;
				bottleMat1.mainTexture = BottleSprites [1].texture;
				myBottleColor = 1;

				BossBottle.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat.mainTexture;
				BossBottle1.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat1.mainTexture;

				foreach (Material item in particleMats) {
					item.color = bottleColors [9];
				}
			}

			ActivateDoubleObstacle ();
		}

		if (GameManager.Instance.LevelCount > 20)
		{
			var randDifficulty = 0;
			var randomBackground = 0;
			var randomPinColor = 0;

			if (!GameManager.Instance.isRestarting) {
				randDifficulty = UnityEngine.Random.Range (0, 2);
				randomBackground = UnityEngine.Random.Range (0, 10);
				randomPinColor = UnityEngine.Random.Range (0, bottleColors.Length);

				GameManager.Instance.prevDifficulty = randDifficulty;
				GameManager.Instance.prevColor = randomBackground;
				GameManager.Instance.prevPinColor = randomPinColor;

			} else {
				randDifficulty = GameManager.Instance.prevDifficulty;
				randomBackground = GameManager.Instance.prevColor;
				randomPinColor = GameManager.Instance.prevPinColor;
			}
		
			bg.color = backgroundColors [randomBackground];
			mainPlatformMat.color = mainPlatformColors [randomBackground];
			PlatformMat.color = platformColors [randomBackground];
			PoleMat.color = poleColors [randomBackground];

			Debug.Log ("randomPinColor: " + randomPinColor);
			bottleMat.mainTexture = BottleSprites [randomPinColor].texture;

			if (randomPinColor == 0) {
				bottleMat1.mainTexture = BottleSprites [2].texture;
				myBottleColor = 2;
			} else if (randomPinColor == 1) {
				bottleMat1.mainTexture = BottleSprites [3].texture;
				myBottleColor = 3;
			} else if (randomPinColor == 2) {
				bottleMat1.mainTexture = BottleSprites [4].texture;
				myBottleColor = 4;
			} else if (randomPinColor == 3) {
				bottleMat1.mainTexture = BottleSprites [5].texture;
				myBottleColor = 5;
			} else if (randomPinColor == 4) {
				bottleMat1.mainTexture = BottleSprites [6].texture;
				myBottleColor = 6;
			} else if (randomPinColor == 5) {
				bottleMat1.mainTexture = BottleSprites [7].texture;
				myBottleColor = 7;
			} else if (randomPinColor == 6) {
				bottleMat1.mainTexture = BottleSprites [8].texture;
				myBottleColor = 8;
			} else if (randomPinColor == 7) {
				bottleMat1.mainTexture = BottleSprites [9].texture;
				myBottleColor = 9;
			} else if (randomPinColor == 8) {
				bottleMat1.mainTexture = BottleSprites [0].texture;
				myBottleColor = 0;
			} else if (randomPinColor == 9) {
				bottleMat1.mainTexture = BottleSprites [1].texture;
				myBottleColor = 1;
			}

			BossBottle.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat.mainTexture;
			BossBottle1.GetComponent<MeshRenderer> ().sharedMaterials [0].mainTexture = bottleMat1.mainTexture;

			foreach (Material item in particleMats) {
				item.color = bottleColors [randomPinColor];
			}

			if (randDifficulty == 0) {
				isSingle = true;
				isDouble = false;

				if (!GameManager.Instance.isRestarting) {
					do {
						randomObstacle = UnityEngine.Random.Range (0, SingleObstacles.Length);
					} while (randomObstacle == GameManager.Instance.prevDifficultyObstacle || (randomObstacle == 0 && randomObstacle == 3));


					GameManager.Instance.prevDifficultyObstacle = randomObstacle; 
				} else {
					randomObstacle = GameManager.Instance.prevDifficultyObstacle;
				}
				ActivateSingleObstacle ();
			} else if (randDifficulty == 1) {
				isSingle = false;
				isDouble = true;

				if (!GameManager.Instance.isRestarting) {
					do {
						randomObstacle = UnityEngine.Random.Range (0, DoubleObstacles.Length);
					} while (randomObstacle == GameManager.Instance.prevDifficultyObstacle);
					GameManager.Instance.prevDifficultyObstacle = randomObstacle; 
				} else {
					randomObstacle = GameManager.Instance.prevDifficultyObstacle;
				}
				ActivateDoubleObstacle ();
			}
		}
	}

	void ActivateDoubleObstacle ()
	{
		doubleObstacle = DoubleObstacles [randomObstacle];
		doubleObstacle.SetActive (true);

		doubleObstacle1 = DoubleObstacles1 [randomObstacle];
		doubleObstacle1.SetActive (true);

		do1 = doubleObstacle.transform.GetChild (0).gameObject;
		do2 = doubleObstacle.transform.GetChild (1).gameObject;
		do1_1 = doubleObstacle1.transform.GetChild (0).gameObject;
		do2_1 = doubleObstacle1.transform.GetChild (1).gameObject;
		Debug.Log (doubleObstacle1.name);
		ObstacleAnim (doubleObstacle.transform.parent.gameObject);
	}

	void ActivateSingleObstacle ()
	{
		singleObstacle = SingleObstacles [randomObstacle];
		singleObstacle.SetActive (true);

		singleObstacle1 = SingleObstacles1 [randomObstacle];
		singleObstacle1.SetActive (true);
		Debug.Log (singleObstacle1.name);
		ObstacleAnim (singleObstacle.transform.parent.gameObject);
	}

	void ObstacleAnim (GameObject obsParent)
	{
		iTween.MoveTo (obsParent, iTween.Hash ("y", 0f, "speed", 8f, "easetype", "linear"));
	}

	void StartRodAnim()
	{
		showRodAnim = true;
	}
		
	/// <summary>
	/// Moves to next platform.
	/// </summary>
	public void MoveNextPlatform ()
	{
		StartCoroutine (MovingToNextPlatform ());
	}

	IEnumerator MovingToNextPlatform ()
	{
		yield return new WaitForSeconds (0.5f);
		isPlatformPositionChanged = false;
		GameManager.Instance.currentPlatform++;


		if (GameManager.Instance.currentPlatform <= GameManager.Instance.maxPlatform - 1) {
			positionFactor = normalBottleDifference;
			ChangePlatformPosition (positionFactor);
		}
		if (GameManager.Instance.currentPlatform == GameManager.Instance.maxPlatform) {
			if (isSingle) {
				if (GameManager.Instance.stageCount == 0) {
					iTween.MoveTo (GameObject.Find ("SingleObstacles"), iTween.Hash ("y", -10f, "speed", 8f, "easetype", "linear"));
				} else if (GameManager.Instance.stageCount == 1) {
					iTween.MoveTo (GameObject.Find ("SingleObstacles1"), iTween.Hash ("y", -10f, "speed", 8f, "easetype", "linear"));
				}
			}
			if (isDouble) {
				if (GameManager.Instance.stageCount == 0) {
					iTween.MoveTo (GameObject.Find ("DoubleObstacles"), iTween.Hash ("y", -10f, "speed", 8f, "easetype", "linear"));
				} else if (GameManager.Instance.stageCount == 1) {
					iTween.MoveTo (GameObject.Find ("DoubleObstacles1"), iTween.Hash ("y", -10f, "speed", 8f, "easetype", "linear"));
				}
			}			
			positionFactor = bossBottleDifference;
			ChangePlatformPosition (positionFactor);
		}

	}

	void ChangePlatformPosition (float factor)
	{
		positionFactor = rod [GameManager.Instance.stageCount].transform.localPosition.y - factor;
		changingPlatformPosition = true;
	}

	void TurnTriggerOff ()
	{
		GameManager.Instance.obstaclesTriggered = false;
		StartCoroutine (TurnTriggerOffAction ());
	}

	IEnumerator TurnTriggerOffAction ()
	{
		yield return new WaitForSeconds (1f);
		GameObject[] obstacles = GameObject.FindGameObjectsWithTag ("Obstacle");
		foreach (GameObject item in obstacles) {
			item.GetComponent<Collider> ().isTrigger = false;
		}

		if (GameManager.Instance.bottleCount != 160 && GameManager.Instance.bottleCount != 320) {
			GameManager.Instance.isAllowed = true;
		}
	}

	void GameStarted ()
	{
		GameManager.Instance.GameStarted = false;
		isGameStarted = true;
		GameManager.Instance.isAllowed = true;
		rod [GameManager.Instance.stageCount].transform.localPosition = new Vector3 (0f, 2.99f, 0f);
		if (FireBtn.activeInHierarchy && FireBtn.GetComponent<Image> ().raycastTarget == false && FireBtn.GetComponent<Button> ().interactable == false) {
			FireBtn.GetComponent<Image> ().raycastTarget = true;
			FireBtn.GetComponent<Button> ().interactable = true;
		}
	}

	/// <summary>
	/// Player restarts game
	/// </summary>
	public void RestartGame (bool flag)
	{
		GameManager.Instance.GameStarted = false;
		if(!flag)
		{
			ShowAds.Instance.ShowAdmobInterstitial ();
			ShowAds.Instance.InitializeAdmobInterstitial ();
		} 
		else
		{
			GameManager.Instance.levelFailedCount++;

			if(GameManager.Instance.levelFailedCount % 2 == 0)
			{
				Debug.Log ("Level Failed");
				GameManager.Instance.levelCompCount = 0;

				GameManager.Instance.adcount++;
				if(GameManager.Instance.adcount % 2 == 0)
				{
					ShowAds.Instance.ShowAdmobInterstitial ();
					ShowAds.Instance.InitializeAdmobInterstitial ();
				} 
				else
				{
					ShowAds.Instance.ShowUnityAd ();
				}
			}
		}

		GameManager.Instance.isRestarting = flag;
		Time.timeScale = 1f;
		GameManager.Instance.score = 0;
		GameManager.Instance.bottleCount = 0;
		GameManager.Instance.currentPlatform = 0;
		GameManager.Instance.bossBottleHitCount = 0;
		GameManager.Instance.maxPlatform = 8;
		GameManager.Instance.stageCount = 0;
		GameManager.Instance.isAllowed = false;
		GameManager.Instance.LevelFinished = false;
		GameManager.Instance.MeterFilled = false;
		GameManager.Instance.BlastFired = false;
		GameManager.Instance.alreadyRun = false;
		GameManager.Instance.previousObstacle = 0;
		GameManager.Instance.obstaclesTriggered = false;
		GameManager.Instance.fromBlast = false;
		GameManager.Instance.textCount = 0;
		GameManager.Instance.endOnce = false;
		GameManager.Instance.MoveStatus = false;
		GameManager.Instance.touchingBottles = false;
		GameManager.Instance.continuedAlready = false;
		GameManager.Instance.secondChance = false;
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}

	/// <summary>
	/// Game Ended.
	/// </summary>
	void GameEnd ()
	{
		GameAnalyticsSDK.GameAnalytics.NewProgressionEvent (GameAnalyticsSDK.GAProgressionStatus.Complete, "game", GameManager.Instance.score);
		GameManager.Instance.endOnce = true;
		GameObject.Find ("underFire_p").GetComponent<ParticleSystem> ().Stop ();
		StartCoroutine (GameEndAction ());
	}

	IEnumerator GameEndAction ()
	{
		yield return new WaitForSeconds (3f);
		PlayerPrefs.SetInt ("ratecount", PlayerPrefs.GetInt ("ratecount") + 1);
		if (PlayerPrefs.GetInt ("ratecount") % 3 == 0 && PlayerPrefs.GetInt ("IsRated") == 0) {
			ShowRateMenu ();
		}
		int lvl = PlayerPrefs.GetInt ("LevelCount") - 1;

		blackOverlay.SetActive (true);

		LevelCompleteDialogue.SetActive (true);


		LevelCompleteDialogue.transform.GetChild (0).GetComponent<Text> ().text = "Best: " +  PlayerPrefs.GetInt ("HighScore").ToString ();
		LevelCompleteDialogue.transform.GetChild (1).GetComponent<Text> ().text = GameManager.Instance.score.ToString ();
		LevelCompleteDialogue.transform.GetChild (2).GetComponent<Text> ().text = "Level " + lvl.ToString () + " Cleared!";
		if (lvl <= 80 && lvl % 20 == 0) {
			unlockPopUp.SetActive (true);
			Invoke ("HideUnlockPopUp", 2f);
		}
		LevelCompleteDialogue.transform.GetChild (3).gameObject.SetActive (true);
		LevelCompleteDialogue.transform.GetChild (4).gameObject.SetActive (true);

	}

	void HideUnlockPopUp()
	{
		unlockPopUp.SetActive (false);
	}

	void resetTransparentBottle ()
	{
		GameObject.Find ("transparentBottle").transform.localScale = Vector3.zero;
	}

	IEnumerator ReduceRotationToZero ()
	{
		RotationSpeed = 0f;
		yield return new WaitForSeconds (0.4f);
		SetRandomRotations ();
	}

	void SetRandomRotations ()
	{
		int index = UnityEngine.Random.Range (0, RotSpeeds.Length);
		RotationSpeed = RotSpeeds [index];
	}

	void TrueAllowVariable ()
	{
		if(!GameManager.Instance.secondChance && !GameManager.Instance.fromBlast && !GameManager.Instance.isAllowed)
			GameManager.Instance.isAllowed = true;
	}

	public void ContinueFunction()
	{
		Invoke ("EnableRestartButtonAfterContinue", 2f);
		restartBtn.GetComponent<Button> ().interactable = false;
		GameManager.Instance.secondChance = false;

		// code to show ad
		GameObject.FindGameObjectWithTag("Ads").GetComponent<GoogleMobileAdsDemoScript>().ShowRewardBasedVideo();
		Debug.Log("Show Rewarded Video");
		continueBtn.SetActive (false);
		LevelFailText.SetActive (true);
		PercentageText.SetActive (true);
		int per = (int)((GameManager.Instance.bottleCount / 320f) * 100);
		PercentageText.GetComponent<Text> ().text = per.ToString () + "%";
	}

	public void ContinueAction()
	{
		blackOverlay.SetActive (false);
		restartBtn.SetActive (false);
		LevelFailText.SetActive (false);
		PercentageText.SetActive (false);
		Time.timeScale = 1f;
		foreach (Transform item in Gun) {
			if (item.tag == "bullet") {
				Destroy (item.gameObject);
			}
		}
	}

	void EnableRestartButtonAfterContinue()
	{
		restartBtn.GetComponent<Button> ().interactable = true;
	}

	public void CancelFunction()
	{
		GameManager.Instance.continuedAlready = false;
		GameManager.Instance.secondChance = false;
		if (FireBtn.activeInHierarchy) {
			FireBtn.SetActive (false);
		}
		GameObject.Find ("gun").GetComponent<Animator> ().SetBool ("vibrator", false);
		GameObject.Find ("meter").GetComponent<Image> ().fillAmount = 0f;
		blackOverlay.SetActive (true);
		restartBtn.SetActive (true);
		LevelFailText.SetActive (true);
		PercentageText.SetActive (true);
		int per = (int)((GameManager.Instance.bottleCount / 320f) * 100);
		PercentageText.GetComponent<Text> ().text = per.ToString () + "%";
		PlayerPrefs.SetInt ("LevelCount", GameManager.Instance.LevelCount);
		GameManager.Instance.isAllowed = false;
		GameManager.Instance.MoveStatus = false;
		continueBtn.SetActive (false);
	}

	void EnableShooting ()
	{
		GameManager.Instance.isAllowed = true;
	}

	public void ShowRateMenu ()
	{
		RateMenu.SetActive (true);
	}

	public void RateNow ()
	{
		PlayerPrefs.SetInt ("IsRated", 1);
		RateMenu.SetActive (false);
		Application.OpenURL ("http://play.google.com/store/apps/details?id=" + Application.identifier);

	}

	public void RateLater ()
	{
		RateMenu.SetActive (false);
	}

	public void ChangeStages ()
	{

		GameObject.Find ("transparentBottle").transform.localPosition = new Vector3 (10.65f, -17.7f, 91f);
		GameObject.Find ("transparentBottle").transform.localRotation = Quaternion.Euler (0, 0, 0);
		GameObject.Find ("transparentBottle").transform.localScale = Vector3.zero;

		foreach (Transform item in GameObject.Find ("gun").transform) {
			if (item.tag == "bullet") {
				Destroy (item.gameObject);
			}
		}

		foreach (GameObject item in allBottles) {
			if (item.GetComponent<MeshRenderer> ().enabled) {
				item.GetComponent<MeshRenderer> ().material.mainTexture = bottleMat1.mainTexture;
			}
		}

		foreach (Material item in particleMats) {
			item.color = bottleColors [myBottleColor];
		}	

		Invoke ("RotateStages", 4f);

		Invoke ("DestroyingBulletsLeftFormStage1", 0.1f);
	}

	void RotateStages ()
	{
		Gun.GetComponent<Animator> ().SetBool ("moveToStage2", true);
	}

	public void AfterRotatingStages ()
	{		
		GameManager.Instance.currentPlatform = 0;
		GameManager.Instance.bossBottleHitCount = 0;
		positionFactor = 4.21f;
		changingPlatformPosition = false;
		isGameStarted = false;
		StartRodAnim ();
		if (isSingle) {
			ObstacleAnim (singleObstacle1.transform.parent.gameObject);
		} else if (isDouble) {
			ObstacleAnim (doubleObstacle1.transform.parent.gameObject);
		}
	}

	void DestroyingBulletsLeftFormStage1 ()
	{
		foreach (Transform item in GameObject.Find ("gun").transform) {
			if (item.tag == "bullet") {
				Destroy (item.gameObject);
			}
		}
	}

	IEnumerator RodAnimation2 ()
	{
		yield return new WaitForSeconds (0.1f);
		iTween.MoveTo (rod [1], iTween.Hash ("y", 4.21f, "islocal", true, "time", 1f, "easetype", "linear"));
		iTween.RotateTo (rod [1], iTween.Hash ("y", 1080f, "islocal", true, "time", 1f, "easetype", "linear"));
		yield return new WaitForSeconds (0.5f);
		if (isSingle) {
			ObstacleAnim (singleObstacle1.transform.parent.gameObject);
		} else if (isDouble) {
			ObstacleAnim (doubleObstacle1.transform.parent.gameObject);
		}
	}

	void Update ()
	{
		if (GameManager.Instance.secondChance) {
			ChanceTime.fillAmount -= Time.deltaTime / 5f;
		}

		if (ChanceTime.fillAmount == 0f) {
			CancelFunction ();
			continueBtn.SetActive (false);
			ChanceTime.fillAmount = 1f;
		}

		if (GameManager.Instance.rewardedFailed) {
			GameManager.Instance.rewardedFailed = false;
		}
		if (GameManager.Instance.reward) {
			GameManager.Instance.continuedAlready = true;
			Time.timeScale = 1f;
			GameManager.Instance.reward = false;
			ContinueAction ();
			Invoke ("EnableShooting", 1f);
		}
		if (GameManager.Instance.MoveStatus) {
			if (!GameManager.Instance.LevelFinished) {
				if (rod [GameManager.Instance.stageCount].transform.localPosition.y >= 2.99f) {
					if (!isGameStarted) {
						GameStarted ();
					}
					showRodAnim = false;
					rod [GameManager.Instance.stageCount].transform.Rotate (new Vector3 (0, 140f, 0) * Time.deltaTime);
				}
				if (showRodAnim) {
					rod [GameManager.Instance.stageCount].transform.Translate (new Vector3 (0, 20f, 0) * Time.deltaTime);
					rod [GameManager.Instance.stageCount].transform.Rotate (new Vector3 (0, 140f, 0) * Time.deltaTime);
				}
				if (isSingle && !isDouble) {
					if (GameManager.Instance.stageCount == 0) {
						singleObstacle.transform.Rotate (new Vector3 (0, RotationSpeed, 0) * Time.deltaTime);
					} else if (GameManager.Instance.stageCount == 1) {
						singleObstacle1.transform.Rotate (new Vector3 (0, RotationSpeed, 0) * Time.deltaTime);
					}
				}
				if (!isSingle && isDouble) {
					if (GameManager.Instance.stageCount == 0) {
						do1.transform.Rotate (new Vector3 (0, RotationSpeed, 0) * Time.deltaTime);
						do2.transform.Rotate (new Vector3 (0, -RotationSpeed, 0) * Time.deltaTime);
					} else if (GameManager.Instance.stageCount == 1) {
						do1_1.transform.Rotate (new Vector3 (0, RotationSpeed, 0) * Time.deltaTime);
						do2_1.transform.Rotate (new Vector3 (0, -RotationSpeed, 0) * Time.deltaTime);
					}
				}
				if (changingPlatformPosition) {
					if (rod [GameManager.Instance.stageCount].transform.localPosition.y > positionFactor) {
						rod [GameManager.Instance.stageCount].transform.Translate (0, -50f * Time.deltaTime, 0);

						if (!isPlatformPositionChanged) {
							isPlatformPositionChanged = true;
							Invoke ("TrueAllowVariable", .5f);
						}
					} else {						
						rod [GameManager.Instance.stageCount].transform.localPosition = new Vector3 (0f, positionFactor, 0f);
						GameManager.Instance.alreadyRun = false;
						if (GameManager.Instance.obstaclesTriggered) {
							TurnTriggerOff ();
						}
					}
					rod [GameManager.Instance.stageCount].transform.Rotate (new Vector3(0, 160f, 0) * Time.deltaTime);
				}
				if (Time.time >= ChangeTime) {
					ChangeTime = Time.time + ChangeDelay;
					StartCoroutine (ReduceRotationToZero ());
				}

			} else {
				if (FireBtn.activeInHierarchy) {
					FireBtn.SetActive (false);
				}

				foreach (Transform item in GameObject.Find ("gun").transform) {
					if (item.tag == "bullet") {
						Destroy (item.gameObject);
					}
				}
				if (!GameManager.Instance.endOnce) {
					GameEnd ();
				}
			}
		}
	}

	public void PlayFunction ()
	{
		playBtn.SetActive (false);
		levelBg.SetActive (false);
		botBtns.SetActive (false);

		shopBtn.SetActive (false);
		soundBtn.SetActive (false);
		GameManager.Instance.MoveStatus = true;
		StartGame ();
	}

	public void RemoveAdsFunction ()
	{
		Debug.Log ("RemoveAdsFunction");
	}

	public void ShareFunction ()
	{
		Debug.Log ("Share Game");
	}

	public void RestoreGameStatisitics ()
	{
		Debug.Log ("Prompt User With A Dialogue For Confirmation Then Delete All PlayerPrefs or maybe not depending upon user choice.");
	}

	public void SoundTurnOnOff ()
	{
		if (PlayerPrefs.GetInt ("SoundsMute") == 0) {
			PlayerPrefs.SetInt ("SoundsMute", 1);
			SoundBtnImg.sprite = MuteImg;
			Debug.Log ("TurnSoundOff");
		} else if (PlayerPrefs.GetInt ("SoundsMute") == 1) {
			PlayerPrefs.SetInt ("SoundsMute", 0);
			SoundBtnImg.sprite = UnmuteImg;
			Debug.Log ("TurnSoundOn");
		}
	}

	public void OpenStoreFunction ()
	{
		Debug.Log ("OpenStore");
		SceneManager.LoadScene ("ShooterStore");
	}

	public void CloseStoreFunction ()
	{
		Debug.Log ("CloseStore");
	}

	public void RateBtnFunction ()
	{
		Application.OpenURL ("http://play.google.com/store/apps/details?id=" + Application.identifier);
	}
}
