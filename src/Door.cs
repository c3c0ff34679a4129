/*
 * Handles the exit door. The flag set through Flg decides in DoorMove between two paths. Either
 * the door opens and, after half a second, ClearObj's collider is enabled. Or the character shows
 * a bad face and the SerifuUp upscreen opens.
 */
using UnityEngine;
using System.Collections;

public class Door : MonoBehaviour {

	GameObject Manager;
	GameObject BtnManager;
	GameObject ClearObj;
	CharacterManager CM;
	bool ClearFlg;
	public tk2dSprite DoorSprite;
	int StageNo;
	
	// Use this for initialization
	void Start () {
		// Takes the scene name after its first two characters as the stage number. int.Parse
		// throws if that remainder is not an integer.
		StageNo = int.Parse(Application.loadedLevelName.Substring(2));
		Manager = GameObject.Find("Manager");
		BtnManager = GameObject.Find("BtnManager");
		ClearObj = GameObject.Find("ClearObj");
		CM = GameObject.Find("CharacterManager").GetComponent<CharacterManager>();
		DoorSprite = GameObject.Find("Door").GetComponent<tk2dSprite>();
	}

	public void Flg(bool clearstat){
		if(clearstat == false ){		//->ClearFlgをfalseで受け取ったら
			ClearFlg = false;
		}else if(clearstat == true){	//-＞ClearFlgをtrueで受け取ったら
			ClearFlg = true;
		}
	}


	IEnumerator DoorMove(){			//->DooreMove を開始
		if(ClearFlg == true){		//->ClearFlgがtrueのときドアを開けてClearObjのColliderを有効化
			Singleton<SoundManager>.Instance.PlaySE("ドアが開く音");
			// Turning off the door's own collider stops further collider input from replaying the
			// opening.
			GetComponent<Collider>().enabled = false;
			if (StageNo == 30) {
				DoorSprite.SetSprite("30_door_open");
			} else {
				DoorSprite.SetSprite("2_door_open");
			}

			if(GameObject.Find("Stage/Bg2/Bg2_Wall/TenkeySS")){
				GameObject.Find("Stage/Bg2/Bg2_Wall/TenkeySS").SetActive(false);
			}
			yield return new WaitForSeconds(0.5F);
			ClearObj.GetComponent<Collider>().enabled = true;
			
		}else if(ClearFlg == false){	//->ClearFlgがfalseのときにクリア不可
			CM.CharaFaceChange("serifu_chara_bad");
			Manager.GetComponent<GameManager>().UpscreenShow("SerifuUp");
		}
	}
}
