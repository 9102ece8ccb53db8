/*
 * While input is held and GameManager allows it, fires bullets through the Fire coroutine and
 * raises a heat meter; releasing drains the meter slowly. Once the meter reaches 1, Fire latches
 * GameManager.MeterFilled and shows the MegaFire button. FireBig then stops the pending Fire,
 * destroys all bullets, turns obstacles into triggers, resets the meter and launches one larger
 * blast after a camera shake. GameManager flags (isAllowed, MeterFilled, BlastFired,
 * touchingBottles, stageCount, LevelFinished) are the shared state that gates each step.
 */
using EZCameraShake;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/*
 * gun attached blast effect maker
 */
public class GunScript : MonoBehaviour
{
    public GameObject bulletPrefab; //add bullet prefab for small bottles
    public GameObject blastPrefab;  // add blast prefab for big bottles
    public Transform barrelEnd; //spawn point of bullets and blasts
    public Image meter; //Add heat meter
    public GameObject MegaFire;
    /// <summary>
    /// True while a Fire or FireBigAction coroutine is in flight; Update starts a new Fire only
    /// when it is false, so shots never overlap.
    /// </summary>
    bool beingFired;    //fir firing detection
    IEnumerator fireRoutine; //the running Fire, stopped by FireBig
    /// <summary>
    /// Heat level, nominally 0 to 1, though it can overshoot: it still rises by 0.025 at exactly 1,
    /// giving 1.025.
    /// </summary>
    float meterVal;     //for heat meter raise increment
    [SerializeField]
    GameObject light1; //add back red light
    [SerializeField]
    GameObject light2; //add back green light
    [SerializeField]
    GameObject MeterCanvas;
    [SerializeField]
    GameObject PartclesParent;


    void Start()
    {
        light1.SetActive(true);
        light2.SetActive(false);
        bulletPrefab.SetActive(true);   
    }

    public void FireBig()
    {
        bulletPrefab.SetActive(false);
        beingFired = true;
        // Blocks Update from firing or moving the meter until FireBigAction sets isAllowed back to
        // true.
        GameManager.Instance.isAllowed = false;
        // Stops the pending Fire so no bullet spawns after the blast begins; beingFired stays true
        // until FireBigAction clears it.
        StopCoroutine(fireRoutine);
        GameObject[] bullet = GameObject.FindGameObjectsWithTag("bullet");
        foreach (var obj in bullet)
        {
            Destroy(obj);
        }
        GameObject[] obstacle = GameObject.FindGameObjectsWithTag("Obstacle");
        foreach (var obj in obstacle)
        {
            // Obstacles become triggers so the blast passes through rather than colliding;
            // obstaclesTriggered records the switch in GameManager.
            obj.GetComponent<Collider>().isTrigger = true;
        }
        GameManager.Instance.obstaclesTriggered = true;
        meterVal = 0.0f;
        meter.fillAmount = meterVal;
        MegaFire.SetActive(false);
        GameManager.Instance.BlastFired = true;
        StartCoroutine(FireBigAction());
        // Alpha 0 hides the heat overlay and the particles stop, matching the meter reset to 0
        // above.
        GameObject.Find("heatOverlay").GetComponent<Image>().color = new Color(1, 1, 1, 0);
        GameObject.Find("underFire_p").GetComponent<ParticleSystem>().Stop();
       
    }

    IEnumerator FireBigAction()
    {
        CameraShaker.Instance.ShakeOnce(1, 1, 1, 0.5f);
        // The blast spawns 0.1 s after the shake starts, and only then are bullets re-enabled and
        // firing allowed again.
        yield return new WaitForSeconds(0.1f) ;
        GameObject blast =  Instantiate(blastPrefab, barrelEnd.position, barrelEnd.rotation);
        // Parented under the object named gun, so the 0.8 scale is local to it; bullets use 0.5
        // scale and force 2300 against the blast's 2000.
        blast.transform.SetParent(GameObject.Find("gun").transform) ;
        blast.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        blast.GetComponent<Rigidbody>().AddForce(barrelEnd.forward * 2000);
        GameManager.Instance.BlastFired = false;
        bulletPrefab.SetActive(true);
        GameManager.Instance.isAllowed = true;
        GameManager.Instance.MeterFilled = false;
        beingFired = false;
    }

    IEnumerator Fire()
    {
        beingFired = true;
        // This wait spaces the shots: beingFired blocks new coroutines until it ends, so at most
        // one bullet per 0.06 s.
        yield return new WaitForSeconds(0.06f);
        // stageCount picks the animator parameter: 0 sets vibrate, 1 sets vibrate1, any other
        // value sets neither.
        if (GameManager.Instance.stageCount == 0)
        {
            GetComponent<Animator>().SetBool("vibrate", true);
        }
        else if (GameManager.Instance.stageCount == 1)
        {
            GetComponent<Animator>().SetBool("vibrate1", true);
        }
        // Reaching 1 latches MeterFilled, which freezes both the rise and the drain in Update
        // until FireBigAction clears it.
        if (meterVal >= 1f)
        {
            GameManager.Instance.MeterFilled = true;
            MegaFire.SetActive(true);
        }
        GameObject bullet = Instantiate(bulletPrefab, barrelEnd.position, barrelEnd.rotation);
        bullet.transform.SetParent(GameObject.Find("gun").transform);
        bullet.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        bullet.GetComponent<Rigidbody>().AddForce(barrelEnd.forward * 2300);
        // 0 means sound on, and it is also what GetInt returns when the key was never set.
        if (PlayerPrefs.GetInt("SoundsMute") == 0)
        {
            bullet.GetComponentInChildren<AudioSource>().Play();
        }
        beingFired = false;
    }

    /*
     * fires bullets with heat meter
     * meter raised untill fired else reverted back
     */
    void Update()
    {
        if (GameManager.Instance.isAllowed)
        {
            // The MegaFire button becomes clickable as soon as the meter is full.
            if (GameManager.Instance.MeterFilled || meterVal >= 1f)
            {
                MegaFire.GetComponent<Button>().interactable = true;
                MegaFire.GetComponent<Image>().raycastTarget = true;
            }

            if (Input.GetMouseButton(0))
            {
                // The meter rises only while touchingBottles holds, by 0.025 per frame: 40 frames
                // from empty, about 0.67 s at 60 fps.
                if (meterVal <= 1f && GameManager.Instance.MeterFilled == false && GameManager.Instance.touchingBottles)
                {
                    meterVal += 0.025f;
                    // The overlay alpha climbs 0.01 per frame and stops at 1, so it takes 100
                    // frames, longer than the meter; the particles start on the first rising
                    // frame.
                    if (GameObject.Find("heatOverlay").GetComponent<Image>().color.a < 1f)
                    {
                        GameObject.Find("heatOverlay").GetComponent<Image>().color = new Color(GameObject.Find("heatOverlay").GetComponent<Image>().color.r, GameObject.Find("heatOverlay").GetComponent<Image>().color.g, GameObject.Find("heatOverlay").GetComponent<Image>().color.b, GameObject.Find("heatOverlay").GetComponent<Image>().color.a + 0.01f);
                        if (GameObject.Find("underFire_p").GetComponent<ParticleSystem>().isPlaying == false)
                        {
                            GameObject.Find("underFire_p").GetComponent<ParticleSystem>().Play();
                        }
                    }
                    meter.fillAmount = meterVal;
                }
                // Bullets fire whenever input is held, even with the meter full or no bottles
                // touched; only the meter is gated.
                if (beingFired == false)
                {
                    StartCoroutine(fireRoutine = Fire());
                }
            }
            else
            {
                if (GameManager.Instance.stageCount == 0)
                {
                    GetComponent<Animator>().SetBool("vibrate", false);
                }
                else if (GameManager.Instance.stageCount == 1)
                {
                    GetComponent<Animator>().SetBool("vibrate1", false);
                }
                // Draining at 0.0025 per frame, ten times slower than the rise, empties a full
                // meter in 400 frames; since the check is only > 0, the last step can dip slightly
                // below 0.
                if (meterVal > 0 && GameManager.Instance.MeterFilled == false)
                {
                    meterVal -= 0.0025f;
                    meter.fillAmount = meterVal;
                    if (GameObject.Find("heatOverlay").GetComponent<Image>().color.a > 0f)
                    {
                        GameObject.Find("heatOverlay").GetComponent<Image>().color = new Color(GameObject.Find("heatOverlay").GetComponent<Image>().color.r, GameObject.Find("heatOverlay").GetComponent<Image>().color.g, GameObject.Find("heatOverlay").GetComponent<Image>().color.b, GameObject.Find("heatOverlay").GetComponent<Image>().color.a - 0.01f);
                        // The particles stop on the first draining frame, while the overlay fades
                        // out gradually.
                        if (GameObject.Find("underFire_p").GetComponent<ParticleSystem>().isPlaying == true)
                        {

                            GameObject.Find("underFire_p").GetComponent<ParticleSystem>().Stop();

                        }

                    }
                }
            }
        }
        else
        {
            // While firing is not allowed, both vibrate parameters are cleared whatever the stage,
            // so the gun stops vibrating during a blast.
            GetComponent<Animator>().SetBool("vibrate", false);
            GetComponent<Animator>().SetBool("vibrate1", false);
        }
        // This sits outside the isAllowed check, so the meter is zeroed every frame that
        // LevelFinished stays set.
        if (GameManager.Instance.LevelFinished)
        {
            meterVal = 0f;
            meter.fillAmount = meterVal;
        }
    }

    void SwitchLights()
    {
        light1.SetActive(false);
        light2.SetActive(true);
    }

    void SecondStageReached() 
    {
        GetComponent<Animator>().SetBool("moveToStage2", false);
        // Moves the meter canvas and particles to fixed second-stage world positions, changes the
        // meter's fill origin, then hands off to the parent's GameScript, which must exist on the
        // parent.
        MeterCanvas.GetComponent<RectTransform>().position = new Vector3(10.75f, -21.22901f, 92f);
        MeterCanvas.transform.GetChild(0).GetComponent<Image>().fillOrigin = 2;
        PartclesParent.transform.position = new Vector3(14f, 0f, 88.5f);
        PartclesParent.transform.rotation = Quaternion.Euler(0, 180, 0);
        transform.parent.GetComponent<GameScript>().AfterRotatingStages();
    }
}
