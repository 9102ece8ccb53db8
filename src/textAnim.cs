/*
 * Clears the scaleText animator flag and hides the Image of each child under the EncouragingTexts
 * object; also plays tSound only while SoundsMute is 0.
 */
using UnityEngine;
using UnityEngine.UI;

/*
 * animtes and unanimates text using animation events based on levels
 */

public class textAnim : MonoBehaviour
{
    public AudioSource tSound;

    void ChangeAnimBool()
    {
        GetComponent<Animator>().SetBool("scaleText", false);
        foreach (RectTransform child in GameObject.Find("EncouragingTexts").GetComponent<RectTransform>())
        {
            child.gameObject.GetComponent<Image>().enabled = false;
        }
    }

    void PlayTextSound()
    {
        if(PlayerPrefs.GetInt("SoundsMute")==0)
            tSound.Play();
    }
}
