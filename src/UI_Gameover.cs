/*
 * Holds the game-over screen's objects. TweenEnd reveals the button frame.
 */
using UnityEngine;

public class UI_Gameover : MonoBehaviour {
	public GameObject obj;
	public GameObject title;
	public GameObject btn_frame;
	public GameObject btn_yes;
	public GameObject btn_no;

	public void TweenEnd() {
		btn_frame.SetActive(true);
	}
}
