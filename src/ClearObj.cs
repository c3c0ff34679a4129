/*
 * Saves the just-cleared stage number to PlayerPrefs and reports the clear to the server through
 * DataTransmission.
 */
using UnityEngine;
using System.Collections;

using ActTransmission;

public class ClearObj : MonoBehaviour {

    public void StageSave()
	{
        PlayerPrefs.SetInt("StageNo", GameManager.stage_num);
        PlayerPrefs.SetInt("StageNo" + GameManager.stage_num, GameManager.stage_num);

        // MyScore only grows: if it holds 5, clearing stage 3 leaves it at 5, while StageNo above
        // becomes 3.
        if (PlayerPrefs.HasKey("MyScore") == false || GameManager.stage_num > PlayerPrefs.GetInt("MyScore"))
        {
            PlayerPrefs.SetInt("MyScore", GameManager.stage_num);
        }

        PlayerPrefs.SetString("ClearStage" + GameManager.stage_num, "Clear");
	}

    public IEnumerator ServerSend()
    {
        PostData clearstage = new PostData("clearstage", GameManager.stage_num);
        // A caller that yields on this coroutine waits until LogToServer has finished.
        yield return StartCoroutine(DataTransmission.LogToServer(false, clearstage));
    }

}
