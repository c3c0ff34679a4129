/*
 * Marks trophies as earned on screen and saves each one as the preference "Trophy_<index>" set to
 * "get". Start restores every trophy saved that way.
 */
using UnityEngine;

public class UI_Trophy : MonoBehaviour {

	[System.Serializable]
	public struct Parameter {
		public string title;
		public string description;
	}
	public GameObject obj;
	public GameObject[] trophy;
	public Parameter[] param;

	void Start() {
		TrophyLoad ();
	}

	#region TrophyGet
	public void TrophyGet(int num) {
		// param must hold an entry for every index used in trophy.
		GameObject _mark = trophy[num].transform.Find("Trophy_Mark").gameObject;
		GameObject _title = trophy[num].transform.Find("Trophy_Title").gameObject;
		_mark.GetComponent<UISprite> ().color = new Color(1, 1, 1, 1);
		_title.GetComponent<UILabel> ().text = param[num].title;
		PlayerPrefs.SetString ("Trophy_"+num, "get");
	}
	private void TrophyLoad() {
		for (int i = 0; i < trophy.Length; i++) {
			// Keys never saved read as the default "non" and leave that trophy unchanged.
			if (PlayerPrefs.GetString("Trophy_"+i,"non") == "get") {
				GameObject _mark = trophy[i].transform.Find("Trophy_Mark").gameObject;
				GameObject _title = trophy[i].transform.Find("Trophy_Title").gameObject;
				_mark.GetComponent<UISprite> ().color = new Color(1, 1, 1, 1);
				_title.GetComponent<UILabel> ().text = param[i].title;
			}
		}
	}
	#endregion
}
