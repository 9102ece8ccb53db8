/*
 * Drives a shooter selection carousel: swipes from a Swipe component, or the left and right
 * buttons, rotate Store by one step with iTween. Input stays locked until the tween's completion
 * callback updates the 1-based index of the front platform. For the front shooter, the level
 * requirement comes from its first child's name, and it is marked unlocked in PlayerPrefs once
 * LevelCount exceeds that. The select button's color and text then show Selected, the requirement,
 * or Select. SelectShooter saves the choice only when the button reads Select.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/*
 * handles shooter selection panel swipes and unlocking
 * creates shooter array and howmuhc they are unlXocked
 * other details showed accordingly
 * Store = Shooter holder
 * interates to compare shooter names which were saved forst respective levels they belonged to.
 * changes colors./ text selecting
 */
public class SwipeTest : MonoBehaviour
{
    [Header("TypeScript")]
    public Swipe swipeControls;
    int charInName = 9;
    [Header("Buttons")]
    [SerializeField]
    private GameObject Store;
    [SerializeField]
    private Button LeftBtn;
    [SerializeField]
    private Button RightBtn;
    [SerializeField]
    private Button SelectBtn;
    [Header("Arrays")]
    [SerializeField]
    private GameObject[] AllShooters;
    [SerializeField]
    private string[] ShooterUnlockStatus;

    private float rotationFactor;
    private float currentRot;
    private int maxObjects;
    /// <summary>
    /// 1-based to match the object names platform1 to platformN that DetectObjectAtFront looks up,
    /// wrapping between 1 and maxObjects.
    /// </summary>
    private int currentObject=1;
    /// <summary>
    /// Blocks new rotations until iTween's oncomplete calls ObjectAtFront, keeping currentObject in
    /// step with the rotation.
    /// </summary>
    private bool canRotate = true;
    private GameObject shooterInView;

    void Awake()
    {
        maxObjects = Store.transform.childCount;
        // One step of the carousel: 6 children give 60 degrees, 7 give about 51.4.
        rotationFactor = 360f / maxObjects;
        // Seeds only missing keys: FlowerCannonUnlockStatus starts at 1 (unlocked), every other
        // status at 0; stored values are left alone.
        foreach(var unlockStat in ShooterUnlockStatus)
        {
            if (!PlayerPrefs.HasKey(unlockStat))
            {
                if(unlockStat == "FlowerCannonUnlockStatus")
                    PlayerPrefs.SetInt(unlockStat, 1);
                else
                    PlayerPrefs.SetInt(unlockStat, 0);
            }
        }
    }

    

    void Start()
    {
        for (int i = 0; i < AllShooters.Length ; i++)
        {
            // Starts Store rotated to the saved shooter, matched by each entry's first child name;
            // with no match, currentObject stays 1 and currentRot stays 0.
            if(AllShooters[i].transform.GetChild(0).name == PlayerPrefs.GetString("SelectedShooter"))
            {
                Store.transform.rotation = Quaternion.Euler(0, i * rotationFactor, 0);
                currentObject = i + 1;
                currentRot = i * rotationFactor;
            }
        }
        DetectObjectAtFront();
    }

    void StoreAnimPositive()
    {
        // After 0.5 s, iTween calls ObjectAtFront on this object with "positive", which increments
        // currentObject; the negative variant below decrements it.
        iTween.RotateTo(Store, iTween.Hash("y", currentRot, "islocal", true, "time", .5f, "easetype", "linear", "oncomplete", "ObjectAtFront", "oncompletetarget", gameObject, "oncompleteparams", "positive"));
    }
    void StoreAnimNegative()
    {
        iTween.RotateTo(Store, iTween.Hash("y", currentRot, "islocal", true, "time", .5f, "easetype", "linear", "oncomplete", "ObjectAtFront", "oncompletetarget", gameObject, "oncompleteparams", "negative"));
    }

    void Update()
    {
        if (canRotate)
        {
            if (swipeControls.SwipeLeft)
            {
                // Restarts the angle when it lands on 0 or ±360; with 6 children, 300 + 60 gives
                // 360, and the next left swipe resets to 0 and moves to 60.
                if (currentRot == 360 || currentRot == -360 || currentRot == 0)
                {
                    currentRot = 0;
                }
                // A left swipe adds a step, the same as GoRight; a right swipe matches GoLeft. A
                // swipe disables only the select button.
                currentRot += rotationFactor;
                StoreAnimPositive();
                canRotate = false;
                SelectBtn.interactable = false;
            }
            if (swipeControls.SwipeRight)
            {
                if (currentRot == 360 || currentRot == -360 || currentRot == 0)
                {
                    currentRot = 0;
                }
                currentRot -= rotationFactor;
                StoreAnimNegative();
                canRotate = false;
                SelectBtn.interactable = false;
            }
        }
    }

    /// <summary>
    /// Also re-enables all three buttons. Wrap example with 6 platforms: stepping up from 6 gives
    /// 7, which becomes 1; stepping down from 1 gives 0, which becomes 6.
    /// </summary>
    void ObjectAtFront(string direction)
    {
        canRotate = true;
        if (direction == "negative")
        {
            currentObject--;
        }
        else if(direction == "positive")
        {
            currentObject++;
        }
        LeftBtn.interactable = true;
        RightBtn.interactable = true;
        SelectBtn.interactable = true;
        if (currentObject == (maxObjects + 1))
        {
            currentObject = 1;
        }
        else if (currentObject == 0)
        {
            currentObject = maxObjects ;
        }
        DetectObjectAtFront();
    }


    void DetectObjectAtFront()
    {
        // The last child with a MeshRenderer under platformN becomes shooterInView; if none has
        // one, the previous shooter stays in view.
        foreach (Transform child in GameObject.Find("platform" + currentObject).transform)
        {
            if (child.GetComponent<MeshRenderer>() != null)
            {
                shooterInView = child.gameObject;
                Debug.Log(shooterInView.name);
            }

        }
       
        // A shooter's first child is named with a level number: a child named "5" unlocks it once
        // LevelCount is 6 or more. A non-numeric name makes Convert.ToInt32 throw a
        // FormatException.
        if(PlayerPrefs.GetInt("LevelCount") > System.Convert.ToInt32(shooterInView.transform.GetChild(0).name))
        {
            PlayerPrefs.SetInt(shooterInView.name + "UnlockStatus", 1);
        }
        // Green Selected marks the saved shooter, red shows the level requirement while locked,
        // white Select means unlocked; an unlock status other than 0 or 1 leaves the button
        // unchanged.
        if(shooterInView.name == PlayerPrefs.GetString("SelectedShooter"))
        {
            SelectBtn.GetComponent<Image>().color = Color.green;
            SelectBtn.transform.GetChild(0).GetComponent<Text>().text = "Selected";
        }
        else if(PlayerPrefs.GetInt(shooterInView.name + "UnlockStatus") == 0)
        {
            SelectBtn.GetComponent<Image>().color = Color.red;
            SelectBtn.transform.GetChild(0).GetComponent<Text>().text = "Clear " + shooterInView.transform.GetChild(0).name + " Levels";
        }
        else if(PlayerPrefs.GetInt(shooterInView.name + "UnlockStatus") == 1)
        {
            SelectBtn.GetComponent<Image>().color = Color.white;
            SelectBtn.transform.GetChild(0).GetComponent<Text>().text = "Select";
        }
        
    }
    public void SelectShooter()
    {
        // The label doubles as state: only the Select text, shown for an unlocked shooter not yet
        // chosen, lets the choice be saved.
        if (SelectBtn.transform.GetChild(0).GetComponent<Text>().text == "Select")
        {
            SelectBtn.GetComponent<Image>().color = Color.green;
            SelectBtn.transform.GetChild(0).GetComponent<Text>().text = "Selected";
            PlayerPrefs.SetString("SelectedShooter", shooterInView.name);
            Debug.Log(PlayerPrefs.GetString("SelectedShooter"));
        }
    }

    /// <summary>
    /// The buttons stay disabled until ObjectAtFront re-enables them after the tween.
    /// </summary>
    public void GoLeft()
    {
        if (canRotate)
        {
            canRotate = false;
            LeftBtn.interactable = false;
            RightBtn.interactable = false;
            SelectBtn.interactable = false;
            if (currentRot == 360 || currentRot == -360 || currentRot == 0)
            {
                currentRot = 0;
            }
            currentRot -= rotationFactor;
            StoreAnimNegative();
        }
    }
    public void GoRight()
    {
        if (canRotate)
        {
            canRotate = false;
            LeftBtn.interactable = false;
            RightBtn.interactable = false;
            SelectBtn.interactable = false;
            if (currentRot == 360 || currentRot == -360 || currentRot == 0)
            {
                currentRot = 0;
            }
            currentRot += rotationFactor;
            StoreAnimPositive();
        }
    }
}
