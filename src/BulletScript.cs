/*
 * Resolves what happens when a fired projectile touches something. It updates the shared
 * GameManager singleton's counters, the score and bottle labels, sounds, particles and stage
 * progress. Start caches UI objects exposed by the GameScript on the "GameScene" object, plus the
 * two text labels. OnCollisionEnter then branches first on this object's own tag ("bullet" or
 * "Blast") and then on the tag of what it hit. A bullet breaks one bottle or adds one boss hit per
 * collision, while a blast sweeps every live bottle under one parent or adds ten boss hits; any
 * sound plays only when the "SoundsMute" preference is 0.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class BulletScript : MonoBehaviour
{

    /// <summary>
    /// Public, but Start overwrites both labels by looking up scene objects by name, so values
    /// assigned in the Inspector are replaced.
    /// </summary>
    public TextMeshProUGUI scoreText;
    public Text bottleCountText;

    GameObject blastBtn;
    GameObject restartButton;
    GameObject overlay;
    GameObject levelResult;

    GameObject percentText;
    GameObject continueBtn;
    /// <summary>
    /// Collisions depend on these cached references, so Start must have run first; each line
    /// repeats the "GameScene" lookup to read one field of its GameScript.
    /// </summary>
    void Start()
    {
        levelResult = GameObject.Find("GameScene").GetComponent<GameScript>().LevelFailText;
        percentText = GameObject.Find("GameScene").GetComponent<GameScript>().PercentageText;
        blastBtn = GameObject.Find("GameScene").GetComponent<GameScript>().FireBtn;

        restartButton = GameObject.Find("GameScene").GetComponent<GameScript>().restartBtn;
        overlay = GameObject.Find("GameScene").GetComponent<GameScript>().blackOverlay;

        continueBtn = GameObject.Find("GameScene").GetComponent<GameScript>().continueBtn;

        scoreText = GameObject.Find("ScoreCountTextPro").GetComponent<TextMeshProUGUI>();
        bottleCountText = GameObject.Find("BottleCountText").GetComponent<Text>();
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (gameObject.transform.tag == "bullet")
        {
            // The glass sound is only started when it is not already playing, so rapid hits don't
            // restart the clip every frame.
            if (!GameObject.Find("glass1").GetComponent<AudioSource>().isPlaying)
            {
                if(PlayerPrefs.GetInt("SoundsMute") == 0)
                    GameObject.Find("glass1").GetComponent<AudioSource>().Play();
            }

            if (collision.transform.tag == "bottle")
            {
                // isAllowed gates scoring; when it is false the bullet is simply destroyed in the
                // else branch and nothing is counted.
                if (GameManager.Instance.isAllowed)
                {
                    GameManager.Instance.touchingBottles = true;
                    GameManager.Instance.textCount++;
                    GameManager.Instance.bottleCount++;

                    // Each bottle is worth LevelCount points, e.g. on level 3 a bottle adds 3 to
                    // the score.
                    GameManager.Instance.score += GameManager.Instance.LevelCount;


                    // Pads single-digit values to two characters, e.g. 7 shows as "07" while 12
                    // shows as "12".
                    if (GameManager.Instance.score < 10)
                    {
                        scoreText.text = "0" + GameManager.Instance.score.ToString();
                    }
                    else
                    {
                        scoreText.text = GameManager.Instance.score.ToString();
                    }



                    if (GameManager.Instance.bottleCount < 10)
                    {
                        bottleCountText.text = "0" + GameManager.Instance.bottleCount.ToString();
                    }
                    else
                    {
                        bottleCountText.text = GameManager.Instance.bottleCount.ToString();
                    }

                    // The bottle is hidden and its collider disabled rather than destroyed, so its
                    // first child's particle system can still play, and the blast sweep below
                    // skips it because that sweep only counts enabled colliders.
                    collision.gameObject.GetComponent<Collider>().enabled = false;
                    collision.gameObject.GetComponent<MeshRenderer>().enabled = false;

                    collision.transform.GetChild(0).GetComponent<ParticleSystem>().Play();

                    // Destroy takes effect at the end of the frame, so the checks below still run
                    // in this call.
                    Destroy(gameObject);

                    // On every sixteenth bottle (16, 32, ...) scoring is locked and GameScript
                    // moves to the next platform; fromBlast false records that a bullet, not a
                    // blast, triggered the move.
                    if (GameManager.Instance.bottleCount % 16 == 0)
                    {
                        GameManager.Instance.isAllowed = false;
                        GameManager.Instance.fromBlast = false;
                        GameObject.Find("GameScene").GetComponent<GameScript>().MoveNextPlatform();
                    }

                    // textCount counts bottles since the last obstacle hit resets it, so every
                    // tenth bottle in a streak enables one of children 0 to 4 (the integer
                    // Random.Range excludes 5) and plays the scale animation.
                    if (GameManager.Instance.textCount % 10 == 0)
                    {
                        GameObject.Find("EncouragingTexts").transform.GetChild(Random.Range(0, 5)).gameObject.GetComponent<Image>().enabled = true;
                        GameObject.Find("EncouragingTexts").GetComponent<Animator>().SetBool("scaleText", true);
                    }


                }
                else
                {
                    Destroy(gameObject);
                }

            }
            else if (collision.transform.tag == "BossBottle")
            {
                // A boss hit counts regardless of isAllowed and clears touchingBottles.
                GameManager.Instance.touchingBottles = false;
                GameManager.Instance.bossBottleHitCount++;

                // A new scale pulse starts only when no iTween is attached to the bottle, so quick
                // successive hits don't stack tweens; on completion resetTransparentBottle is
                // invoked on the GameScene object.
                if (GameObject.Find("transparentBottle").GetComponent<iTween>() == null)
                {
                    iTween.ScaleTo(GameObject.Find("transparentBottle"), iTween.Hash("x", 2.26f, "y", 2.02278f, "z", 2.26f, "time", 0.15f,
                     "easetype", "linear", "oncomplete", "resetTransparentBottle", "oncompletetarget", GameObject.Find("GameScene")));
                }


                Destroy(gameObject);
                // Bullet hits raise the count by one at a time, so equality is tested here; the
                // blast path adds ten at once and tests >= instead.
                if (GameManager.Instance.bossBottleHitCount == 25)
                {
                    // The fire button is disabled for both clicks and raycasts once the boss is
                    // beaten.
                    blastBtn.GetComponent<Image>().raycastTarget = false;
                    blastBtn.GetComponent<Button>().interactable = false;
                    GameManager.Instance.stageCount++;
                    // Beating the boss credits 32 bottles and 50 points; these labels are written
                    // without zero padding.
                    GameManager.Instance.bottleCount += 32;
                    GameManager.Instance.score += 50;
                    scoreText.text = GameManager.Instance.score.ToString();
                    bottleCountText.text = GameManager.Instance.bottleCount.ToString();

                    collision.transform.GetComponent<MeshRenderer>().enabled = false;
                    collision.transform.GetComponent<Collider>().enabled = false;

                    GameObject.Find("coins_p").GetComponent<ParticleSystem>().Play();
                    if(PlayerPrefs.GetInt("SoundsMute") == 0)
                    GameObject.Find("coins_p").GetComponent<AudioSource>().Play();

                    Handheld.Vibrate();

                    GameManager.Instance.isAllowed = false;
                    // The first boss defeat advances to the next stage; the second finishes the
                    // level, stops the gun animation and saves the incremented level number.
                    if (GameManager.Instance.stageCount == 1)
                    {
                        GameObject.Find("GameScene").GetComponent<GameScript>().ChangeStages();
                    }
                    else if (GameManager.Instance.stageCount == 2)
                    {
                        GameManager.Instance.LevelCount++;

                        GameManager.Instance.LevelFinished = true;
                        GameObject.Find("gun").GetComponent<Animator>().SetBool("vibrator", false);

                        PlayerPrefs.SetInt("LevelCount", GameManager.Instance.LevelCount);

                        // The stored high score is replaced only when strictly exceeded;
                        // PlayerPrefs.GetInt returns 0 for a missing key, so the first positive
                        // score is saved.
                        if (GameManager.Instance.score > PlayerPrefs.GetInt("HighScore"))
                        {
                            PlayerPrefs.SetInt("HighScore", GameManager.Instance.score);
                        }
                    }

                }

            }
            else if (collision.transform.tag == "pole" || collision.transform.tag == "Rope" || collision.transform.tag == "platform")
            {
                // Hitting scenery only plays the wood sound (if not already playing) and removes
                // the bullet, with no effect on score.
                GameManager.Instance.touchingBottles = false;
                if (!GameObject.Find("wood1").GetComponent<AudioSource>().isPlaying)
                {
                    if(PlayerPrefs.GetInt("SoundsMute") == 0)
                    GameObject.Find("wood1").GetComponent<AudioSource>().Play();

                }

                Destroy(gameObject);
            }
            else if (collision.transform.tag == "Obstacle")
            {
                // An obstacle hit locks scoring, resets the encouragement streak and destroys
                // every object tagged "bullet", this one included.
                GameManager.Instance.isAllowed = false;
                GameManager.Instance.touchingBottles = false;
                GameManager.Instance.textCount = 0;
                  if(PlayerPrefs.GetInt("SoundsMute") == 0)
                    GameObject.Find("wood2").GetComponent<AudioSource>().Play();
                GameObject[] Bullets = GameObject.FindGameObjectsWithTag("bullet");
                foreach (GameObject i in Bullets)
                {
                    Destroy(i);
                }

                // While continuedAlready is false the player is offered the overlay with continue
                // and restart buttons; otherwise GameScript.CancelFunction runs directly.
                if (!GameManager.Instance.continuedAlready)
                {
                    GameManager.Instance.secondChance = true;
                    overlay.SetActive(true);
                    continueBtn.SetActive(true);
                    restartButton.SetActive(true);


                }
                else
                {
                    GameObject.Find("GameScene").GetComponent<GameScript>().CancelFunction();
                }

                // The first child is detached before the deferred Destroy so its particle system
                // survives the bullet; the renderers are hidden because the bullet stays visible
                // until the frame ends.
                if (transform.childCount > 0)
                {
                    Transform temp = transform.GetChild(0);
                    temp.parent = null;
                    Destroy(gameObject);
                    GetComponent<MeshRenderer>().enabled = false;
                    GetComponent<TrailRenderer>().enabled = false;
                    temp.GetComponent<ParticleSystem>().Play();
                }

                
            }

        }

        // Checked separately from the bullet branch, so each blast collision shakes the camera and
        // plays the big blast effect before looking at what was hit.
        if (gameObject.transform.tag == "Blast")
        {
            GameManager.Instance.touchingBottles = false;
            EZCameraShake.CameraShaker.Instance.ShakeOnce(2f, 5f, .5f, .5f);
            GameObject.Find("bigBlast_p").GetComponent<ParticleSystem>().Play();

            if(PlayerPrefs.GetInt("SoundsMute") == 0)
            GameObject.Find("bigBlast_p").GetComponent<AudioSource>().Play();

            if (collision.transform.tag == "BossBottle")
            {
                // A blast on the boss gives 50 points at once and counts as ten hits, e.g. 15
                // bullet hits plus one blast reach 25, as do three blasts (10, 20, 30).
                GameManager.Instance.score += 50;
                scoreText.text = GameManager.Instance.score.ToString();
                bottleCountText.text = GameManager.Instance.bottleCount.ToString();
                Handheld.Vibrate();
                Destroy(gameObject);
                GameManager.Instance.bossBottleHitCount += 10;
                if (GameManager.Instance.bossBottleHitCount >= 25)
                {
                    // No extra 50 points are added on defeat here, since this path already added
                    // them above.
                    GameManager.Instance.bottleCount += 32;
                    bottleCountText.text = GameManager.Instance.bottleCount.ToString();

                    blastBtn.GetComponent<Image>().raycastTarget = false;
                    blastBtn.GetComponent<Button>().interactable = false;
                    GameManager.Instance.stageCount++;
                    GameManager.Instance.isAllowed = false;

                    collision.transform.GetComponent<MeshRenderer>().enabled = false;
                    collision.transform.GetComponent<Collider>().enabled = false;
                    GameObject.Find("coins_p").GetComponent<ParticleSystem>().Play();

                    if(PlayerPrefs.GetInt("SoundsMute") == 0)
                    GameObject.Find("coins_p").GetComponent<AudioSource>().Play();

                    if (GameManager.Instance.stageCount == 1)
                    {
                        GameObject.Find("GameScene").GetComponent<GameScript>().ChangeStages();
                    }
                    else if (GameManager.Instance.stageCount == 2)
                    {
                        GameManager.Instance.LevelCount++;
                        GameManager.Instance.LevelFinished = true;
                        GameObject.Find("gun").GetComponent<Animator>().SetBool("vibrator", false);

                        PlayerPrefs.SetInt("LevelCount", GameManager.Instance.LevelCount);

                        if (GameManager.Instance.score > PlayerPrefs.GetInt("HighScore"))
                        {
                            PlayerPrefs.SetInt("HighScore", GameManager.Instance.score);
                        }
                    }

                }
            }
            else if (collision.transform.tag == "bottle" || collision.transform.tag == "Rope" || collision.transform.tag == "platform")
            {
                // alreadyRun lets only the first qualifying blast collision sweep bottles; nothing
                // in this file sets it back to false.
                if (!GameManager.Instance.alreadyRun)
                {
                    GameManager.Instance.alreadyRun = true;

                    Destroy(gameObject);

                    // For a bottle or rope the sweep covers the siblings under its parent; for a
                    // platform it covers the platform's own children.
                    Transform Parent = collision.transform.parent;

                    if (collision.transform.tag == "platform")
                        Parent = collision.transform;

                    int score = 0;

                    foreach (Transform a in Parent)
                    {
                        // Only children tagged "bottle" with an enabled collider count, so bottles
                        // already broken are not scored twice; every child is expected to have a
                        // Collider.
                        if (a.GetComponent<Collider>().enabled && a.tag == "bottle")
                        {
                            score++;
                            a.transform.gameObject.GetComponent<Collider>().enabled = false;
                            a.transform.gameObject.GetComponent<MeshRenderer>().enabled = false;

                            a.transform.GetChild(0).GetComponent<ParticleSystem>().Play();

                            if(PlayerPrefs.GetInt("SoundsMute") == 0)
                            a.transform.GetChild(0).GetComponent<AudioSource>().Play();
                        }
                    }

                    // Score scales by level, e.g. 5 bottles on level 2 add 10 points and 5
                    // bottles.
                    GameManager.Instance.score += (score * GameManager.Instance.LevelCount);
                    GameManager.Instance.bottleCount += score;
                    scoreText.text = GameManager.Instance.score.ToString();
                    bottleCountText.text = GameManager.Instance.bottleCount.ToString();

                    // Same sixteen-bottle platform check as the bullet path, but fromBlast is set
                    // to true.
                    if (GameManager.Instance.bottleCount % 16 == 0)
                    {
                        GameManager.Instance.isAllowed = false;
                        GameManager.Instance.fromBlast = true;
                        GameObject.Find("GameScene").GetComponent<GameScript>().MoveNextPlatform();
                    }
                }

            }
        }
    }

    /// <summary>
    /// Any object tagged "Obstacle" that enters this object's trigger is destroyed, whatever this
    /// object's own tag is.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Obstacle")
        {
            Destroy(other.gameObject);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
