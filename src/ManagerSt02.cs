/*
 * Runs a stage where a hammer hidden behind a box is used on a barricaded door. Tapping the box
 * slides it aside and makes the hammer tappable. Backing out before the hammer is taken slides the
 * box back and restores both colliders. Using the hammer on the door's close-up removes the
 * barricade and sets clear_flg, which the next back press turns into StageClear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ManagerSt02 : GameManager
{
    bool intro_flg;

    public GameObject st02_box;
    public GameObject st02_hammer;

    /// <summary>
    /// Set once the hammer is taken; after that, back presses leave the box where it is.
    /// </summary>
    bool hammer_get;

    public GameObject up_barricade;
    public GameObject barricade;
    public GameObject st02_barricade;
    public GameObject up_door;

    public ManagerSt02() { }

    #region
    protected override IEnumerator Start()
    {
        yield return StartCoroutine(base.Start());
        ui.tool.top.obj.SetActive(false);
        UpscreenShow("TextUp", "Upscreen");
        SerifuShow("Intro", 0, "stage");
    }

    public override void Gimmic(string Name)
    {
        base.Gimmic(Name);

        switch (Name)
        {
            case "St01_Door":
                SerifuShow("St01_Door", 0, "stage");
                break;

            case "St01_Up_Door":
                if (item.state == "Item1_use")
                {
                    ItemUse(1);
                    up_barricade.SetActive(false);
                    barricade.SetActive(false);
                    st02_barricade.SetActive(true);
                    SerifuShow("St02_Barricade2", 0, "stage");
                    // With the door's collider disabled, the close-up cannot be used again after
                    // the barricade is gone.
                    up_door.GetComponent<Collider>().enabled = false;
                    clear_flg = true;
                }
                else
                {
                    SerifuShow("St02_Barricade",0, "stage");
                }
                break;

            case "St02_Box":
                st02_box.GetComponent<TweenPosition>().PlayForward();
                st02_box.GetComponent<Collider>().enabled = false;
                st02_hammer.GetComponent<Collider>().enabled = true;
                break;

            case "St02_Hammer":
                hammer_get = true;
                st02_hammer.SetActive(false);
                ItemGet(1, "st02_item_hammer", true);
                SerifuShow("St02_Hammer", 0, "stage");
                // Snaps the box tween back to its start position once the hammer is in hand.
                st02_box.GetComponent<TweenPosition>().ResetToBeginning();
                break;

            default:
                break;
        }
    }

    public override void TextAction(string eve)
    {
        base.TextAction(eve);
        // The text event "up_close" switches the up-screen back to the plain text view.
        if (eve == "up_close")
        {
            UpscreenChange("TextUp");
        }
    }

    public override void BackBtnAction()
    {
        base.BackBtnAction();
        if (clear_flg == true)
        {
            StartCoroutine(StageClear());
        }

        // The first back press after the intro shows the top toolbar that Start hid.
        if (!intro_flg)
        {
            intro_flg = true;
            ui.tool.top.obj.SetActive(true);
        }

        if (!hammer_get)
        {
            st02_box.GetComponent<TweenPosition>().ResetToBeginning();
            st02_box.GetComponent<Collider>().enabled = true;
            st02_hammer.GetComponent<Collider>().enabled = false;
        }
    }

    public override void BgAction(int num)
    {
        base.BgAction(num);
    }

    protected override void BattleEvent()
    {
        base.BattleEvent();
    }
    #endregion
}
