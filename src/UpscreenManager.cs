/*
 * Keeps a stack of up-screens, which are the direct children of the scene's UpScreen object. A
 * screen is shown by moving it onto this object's position and hidden by moving it back to its
 * recorded start. InitSetting must run first, because it creates the lists and records each child
 * with its start position. multi_up holds shown names in order, now_up the top, prev_up the one
 * below it, and state the push count.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpscreenManager : MonoBehaviour {

	/// 上DIsplayのデータ管理

	/// <summary>Show Tween.</summary>
	public TweenPosition tween { get; private set; }
	/// <summary>Button GameObject group.</summary>
	public List<GameObject> obj { get; private set; }
	/// <summary>Button default position.</summary>
	public List<Vector3> pos { get; private set; }
	/// <summary>Now show upscreen.</summary>
	public string now_up { get; private set; }
	/// <summary>Prev upscreen.</summary>
	public string prev_up { get; private set; }
	/// <summary>Upscreen position.</summary>
	public int state {get; private set;}
	//--------------------------------------

	public int max { get; set; }
	/// <summary>Multi upscreen name.</summary>
	public List<string> multi_up { get; set; }

	public void InitSetting() {
		obj = new List<GameObject>();
		pos = new List<Vector3>();
		multi_up = new List<string>();
		SetUpscreen();
		state = 0;
		max = 4;
		now_up = string.Empty;
		tween = gameObject.GetComponent<TweenPosition>();
	}

	public void Show(string UpScreenName) {
		if (state == 0) {
			now_up = UpScreenName;
			prev_up = UpScreenName;
			GimmicShow(UpScreenName);
		}
		else {
			// Pushing over an open screen hides the current one and keeps it as prev_up for Back.
			GimmicHide(now_up);
			GimmicShow(UpScreenName);
			prev_up = now_up;
			now_up = UpScreenName;
		}
		multi_up.Add (UpScreenName);
		state++;
	}

	public void Back() {
		int count = multi_up.Count - 1;
		// now_up処理
		GimmicHide(now_up);	// 隠すupScreen指定.

		// prev_up処理
		GimmicShow (prev_up);	// 表示するupScreen指定.

		// upScreen書き換え
		now_up = prev_up;
		// For example, with [A, B, C]: C is hidden, B is shown and becomes now_up, prev_up becomes
		// A, and C is removed.
		if (multi_up.Count > 2) {
			prev_up = multi_up [count - 2];
		}
		else if (multi_up.Count > 1) {
			prev_up = multi_up [count-1];
		}
		else {
			prev_up = string.Empty;
		}
		multi_up.RemoveAt (count);
		state--;
	}

	/// <summary>Change the specified change.</summary>
	/// <param name="change">UpScreenName.</param>
	public void Change (string change) {
		int count = multi_up.Count - 1;
		Debug.Log (now_up);
		GimmicHide(now_up);	// 隠すupScreen指定.
		now_up = change;
		// Replaces the top entry instead of pushing, so state and prev_up are unchanged. An empty
		// multi_up makes this index -1, which throws.
		multi_up [count] = now_up;
		GimmicShow (now_up);
	}


	public void Close() {
		// Walking from the end keeps the remaining indices valid during removal.
		for (int i = multi_up.Count - 1; i > -1; i-- ) {
			GimmicHide(multi_up[i]);
			multi_up.RemoveAt(i);
		}
		now_up = string.Empty;
		prev_up = string.Empty;
		state = 0;
	}
	//--------------------------------------

	/// <summary>Sets the upscreen.</summary>
	private void SetUpscreen() {
		GameObject UpScreen 				= GameObject.Find("UpScreen");
		List<Transform> UpScreenChildren	= UpScreen.transform.GetChildrenWithoutGrandchildren<Transform>();
		// Indexes the returned list up to childCount, which relies on the list holding one entry
		// per direct child.
		for (int i = 0; i < UpScreen.transform.childCount; i++) {
			obj.Add(UpScreenChildren[i].gameObject);
			pos.Add(UpScreenChildren[i].position);
		}
	}

	private void GimmicShow(string name) {
		float x = gameObject.transform.localPosition.x;
		float y = gameObject.transform.localPosition.y;
		for(int i = 0; i < obj.Count; ++i) {
			if(name == obj[i].name) {
				obj[i].transform.position = new Vector3(x, y, obj[i].transform.position.z);
				break;
			}
		}
	}
	
	private void GimmicHide(string name) {
		for(int i = 0; i < obj.Count; ++i) {
			if(name == obj[i].name) {
				// pos[i] belongs to obj[i] because SetUpscreen filled both lists in the same loop.
				obj[i].transform.position = pos[i];
				break;
			}
		}
	}
}
