/*
 * Pressing Return saves a screenshot at six times screen resolution, under the first numbered file
 * name that does not already exist.
 */
using UnityEngine;

public class TakeScreenshot : MonoBehaviour
{
    private int screenshotCount;

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Return))
        {
            string name;

            do
            {
                screenshotCount++;
                name = "screenshot" + screenshotCount + ".png";
            }
            while (System.IO.File.Exists(name));
            ScreenCapture.CaptureScreenshot(name, 6);
        }
    
    }
}
