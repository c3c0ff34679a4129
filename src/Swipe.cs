/*
 * Classifies a single-finger swipe over a collider tagged Touch as right, left, up or down, and
 * stores the result in swipe for other code to read. Update tracks the touch phases, Check picks
 * the direction from the offset, and Reset clears the positions and the result for the next swipe.
 */
using UnityEngine;

public class Swipe : MonoBehaviour {

    public bool cont_flg { get; set; }
    public Vector2 start_pos;
    public Vector2 direction_pos;
    public Vector2 end_pos;
    public string swipe { get; set; }
    public bool only_x;
    public bool only_y;
    void Update() { Processing(); }

    void Processing()
    {
        // Multi-touch frames and frames whose ray hits nothing are ignored, so a touch that ends
        // off every collider is never checked.
        if (Input.touchCount == 1) {
            var t = Input.GetTouch(0);
			var ray = Camera.main.ScreenPointToRay(t.position);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, Mathf.Infinity)) {
                if (hit.collider.tag == "Touch") {
                    switch (t.phase) {
                        case TouchPhase.Began:
                            cont_flg = true;
                            start_pos = t.position;
                            break;
                        case TouchPhase.Moved:
                            direction_pos = t.position - start_pos;
                            break;
                        case TouchPhase.Ended:
                            cont_flg = false;
                            end_pos = t.position;
                            Check();
                            break;
                    }
                } else if (cont_flg) {
                    cont_flg = false;
                    Check();
                }
            }
        }
    }

    void Check()
    {
        // With only_x or only_y set, even a zero offset yields a direction: 0 gives left or down.
        if (only_x) {
            if (0 < direction_pos.x) {
                Debug.Log("Flick : Right");
                swipe = "right";
            } else {
                Debug.Log("Flick : Left");
                swipe = "left";
            }
        } else if (only_y) {
            if (0 < direction_pos.y) {
                Debug.Log("Flick : Up");
                swipe = "up";
            } else {
                Debug.Log("Flick : Down");
                swipe = "down";
            }
        } else if (Mathf.Abs(direction_pos.y) < Mathf.Abs(direction_pos.x)) {
            if (0 < direction_pos.x) {
                Debug.Log("Flick : Right");
                swipe = "right";
            } else {
                Debug.Log("Flick : Left");
                swipe = "left";
            }
        } else if (Mathf.Abs(direction_pos.x) < Mathf.Abs(direction_pos.y)) {
            if (0 < direction_pos.y) {
                Debug.Log("Flick : Up");
                swipe = "up";
            } else {
                Debug.Log("Flick : Down");
                swipe = "down";
            }
        }
    }
    
    public void Reset()
    { start_pos = new Vector2(0, 0); direction_pos = new Vector2(0, 0); end_pos = new Vector2(0, 0); swipe = string.Empty; }
}
