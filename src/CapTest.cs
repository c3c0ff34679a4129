/*
 * Saves screenshotz.png under Application.dataPath whenever ScreenShot runs.
 */
using UnityEngine;

public class CapTest : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    void ScreenShot()
    {
        Application.CaptureScreenshot(Application.dataPath + "/screenshotz.png");
    }
}
