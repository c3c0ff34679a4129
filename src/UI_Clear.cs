/*
 * Holds references to the clear screen's root object and its button.
 */
using UnityEngine;

public class UI_Clear : MonoBehaviour {

	public GameObject obj;
	public GameObject btn_clear;
}
