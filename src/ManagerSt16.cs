/*
 * Runs a stage built around a screwdriver whose tip can be swapped, with Gimmic handling each
 * tapped name and the driver_top string recording which tip is fitted. Fitting the minus or plus
 * tip (item 2 or 3) merges it with the handle (item 4) into the driver in slot 1, and removing the
 * tip splits them back. With the driver selected, each tip unscrews one pair of cover screws, and
 * after both pairs the cover comes off to reveal the manual. The st16_input dial then raises
 * input_clear, and BackBtnAction walks it through the follow-up text, the St16_Clear blackout
 * sequence and finally StageClear.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ManagerSt16 : GameManager
{
    private bool intro_flg;
    /// <summary>
    /// Holds "minus", "plus" or empty; it starts as "minus", so the minus branch of St15_Cover_Top
    /// is open with item 1 before any tip is swapped.
    /// </summary>
    private string driver_top = "minus";

    public GameObject st16_plus;
    public GameObject st16_driver;
    public GameObject st16_manual;
    public GameObject st16_up_plus;
    public GameObject st16_up_minus;
    public GameObject st16_up_driver;

    private bool switchboard_state;
    public GameObject[] switchboard;

    public GameObject st15_cover_top;
    public GameObject[] st15_screw;

    /// <summary>
    /// Counts cleared screw pairs; minus_clear and plus_clear keep each pair from counting twice,
    /// so the value reaches 2 after one minus pass and one plus pass.
    /// </summary>
    private int st15_screw_cnt;

    public GameObject st16_up_manual;
    public Quest_ToggleObject st16_input;

    /// <summary>
    /// Step counter for the ending: InputAfter raises it to 1, the next back press raises it to 2
    /// with the St16_Clear text, and the press after that starts St16_Clear.
    /// </summary>
    private int input_clear;

    private bool plus_clear;
    private bool minus_clear;

    public TweenAlpha st16_tag;
    public GameObject st16_black;

    protected override IEnumerator Start ()
    {
        // The key is written as "get" when the plus piece is picked up here or in ManagerSt15; on
        // load the scene copy is hidden and slot 3 is filled with it.
        if (PlayerPrefs.GetString ("st16_item_plus", "not") == "get")
        {
            this.st16_plus.SetActive (false);
            this.ItemGet (3,"st16_item_plus",false);
        }

        yield return StartCoroutine (base.Start());

        // Set after base.Start returns, overwriting the first three input_num entries of
        // st16_input.
        this.st16_input.input_num[0] = 4;
        this.st16_input.input_num[1] = 1;
        this.st16_input.input_num[2] = 3;

        ui.tool.top.obj.SetActive (false);

        UpscreenShow("TextUp","Upscreen");
        SerifuShow ("Intro", 0, "stage");
    }

    public override void Gimmic (string Name)
    {
        base.Gimmic (Name);

        switch(Name)
        {
            //以下、st09

            case "St09_Cargo":
                SerifuShow("St09_Cargo",0,"stage");
                break;

            //以下、st14

            case "St14_Shutter":
                SerifuShow("St14_Shutter",0,"stage");
                break;

            case "St14_Box":
                SerifuShow("St14_Box",0,"stage");
                break;

            //以下、st15

            case "St15_Up_SwitchBoard":
                SwitchBoardToggle();
                break;

            case "St16_Plus":
                st16_plus.SetActive(false);
                ItemGet(3,"st16_item_plus",true);

                PlayerPrefs.SetString ("st16_item_plus", "get");

                SerifuShow("St16_Plus",0,"stage");
                break;

            //以下、st16

            case "St15_SwitchBoard":
                SerifuShow("St15_SwitchBoard",0,"stage");
                break;

            case "St16_Driver":
                st16_driver.SetActive (false);
                ItemGet (1, "st16_item_driver", true);
                SerifuShow ("St16_Driver", 0, "stage");
                break;

            case "St16_Up_Driver":
                // Selecting the minus tip (item 2) or the plus tip (item 3) consumes that tip and
                // the handle in slot 4 and refills slot 1 with the driver; the zoomed view
                // switches to show which tip is fitted.
                if (item.state == "Item2_use") 
                {
                    this.driver_top = "minus";

                    ItemUse (2);
                    ItemUse (4);

                    ItemGet (1, "st16_item_driver", false);
                    UpscreenChange ("st16_item_driver");

                    this.st16_up_plus.SetActive (false);
                    this.st16_up_minus.SetActive (true);

                    SerifuShow ("St16_Up_Minus", 0, "stage");
                }
                else if (item.state == "Item3_use")
                {
                    this.driver_top = "plus";

                    ItemUse (3);
                    ItemUse (4);

                    ItemGet (1, "st16_item_driver", false);
                    UpscreenChange ("st16_item_driver");

                    this.st16_up_plus.SetActive (true);
                    this.st16_up_minus.SetActive (false);

                    SerifuShow ("St16_Up_Plus", 0, "stage");
                }
                else
                {
                    SerifuShow ("St16_Up_Driver", 0, "stage");
                }
                break;

            case "St16_Up_Driver_Minus":
                // Taking the tip off empties driver_top, gives back the minus tip in slot 2 and
                // the handle in slot 4, and uses up the driver in slot 1; with driver_top empty,
                // St15_Cover_Top falls through to St16_Screw3.
                this.driver_top = string.Empty;
                st16_up_minus.SetActive (false);
                ItemUse (1);
                ItemGet (2,"st16_item_minus", false);
                ItemGet (4, "st16_item_handle", false);
                UpscreenChange ("st16_item_handle");
                SerifuShow ("St16_Up_Minus2", 0, "stage");
                break;

            case "St16_Up_Driver_Plus":
                this.driver_top = string.Empty;
                st16_up_plus.SetActive (false);
                ItemUse (1);
                ItemGet (3,"st16_item_plus", false);
                ItemGet (4, "st16_item_handle", false);
                UpscreenChange ("st16_item_handle");
                SerifuShow ("St16_Up_Plus2", 0, "stage");
                break;

            case "St16_Manual":
                // The upper screen is closed before the manual item is given.
                UpscreenClose ();

                this.st16_manual.SetActive (false);
                ItemGet (5, "st16_item_manual", true);
                SerifuShow ("St16_Manual", 0, "stage");
                break;

            case "St16_Up_Manual":
                // Moves the manual sprite to frame 1 and disables its collider, so the page turns
                // once.
                this.st16_up_manual.GetComponent<SpriteController> ().ChangeNum (1);
                this.st16_up_manual.GetComponent<Collider> ().enabled = false;
                break;

            case "St15_Cover_Top":
                // Worked path: with the driver selected and driver_top "minus", screws 1 and 3 go
                // and the count becomes 1; after the plus tip is fitted, screws 0 and 2 go, the
                // count becomes 2 and St16CoverRemove runs. A repeat with the same tip, or any
                // other item, gives St16_Screw3.
                if (item.state == "Item1_use" && this.driver_top == "minus" && this.minus_clear == false)
                {
                    this.minus_clear = true;
                    this.st15_screw [1].SetActive (false);
                    this.st15_screw [3].SetActive (false);
                    this.st15_screw_cnt++;
                    SerifuShow ("St16_Screw", 0, "stage");
                    if (this.st15_screw_cnt == 2) 
                    {
                        St16CoverRemove ();
                    }
                }
                else if (item.state == "Item1_use" && this.driver_top == "plus" && this.plus_clear == false)
                {
                    this.plus_clear = true;
                    this.st15_screw [0].SetActive (false);
                    this.st15_screw [2].SetActive (false);
                    this.st15_screw_cnt++;
                    SerifuShow ("St16_Screw2", 0, "stage");
                    if (this.st15_screw_cnt == 2) 
                    {
                        St16CoverRemove ();
                    }
                }
                else
                {
                    SerifuShow ("St16_Screw3", 0, "stage");
                }
                break;

            case "St16_InputDial":
                SerifuShow ("St16_InputDial", 0, "stage");
                break;
        }

        //「InputSelect_0」を含む文字列だった場合
        if (Name.Contains("InputSelect_0") == true)
        {
            int num = 0;
            int.TryParse (Name.Replace ("InputSelect_0", string.Empty), out num);
            this.st16_input.ToggleInput (num - 1);
            this.st16_input.ToggleCheck ();

            if (this.st16_input.input_state == "input_clear") 
            {
                InputAfter ();
            }
        }
    }

    public override void TextAction (string eve)
    {
        base.TextAction (eve);

        // The "tag" text event plays the st16_tag alpha tween backwards.
        if (eve == "tag") 
        {
            this.st16_tag.PlayReverse ();
        }
    }

    public override void BackBtnAction ()
    {
        base.BackBtnAction ();

        SamHide ();

        if (intro_flg == false) 
        {
            intro_flg = true;

            ui.tool.top.obj.SetActive (true);
            SamHide ();
        }

        // clear_flg is checked first, so once St16_Clear has set it, the next back press grants
        // trophy 2 and starts StageClear instead of moving input_clear on.
        if (clear_flg == true)
        {
            StartCoroutine(TrophyGetEvent(2));
            UpscreenClose();
            StartCoroutine (StageClear ());
        }
        else if(this.input_clear == 1)
        {
            this.input_clear++;
            HideItemMenu();
            UpscreenClose();
            StartCoroutine(St16_SamShow());
        }
        else if(this.input_clear == 2)
        {
            StartCoroutine(St16_Clear());
        }

        // Reset on any back press while the switchboard is toggled.
        if (switchboard_state == true)
        {
            switchboard_state = false;
            switchboard [0].SetActive (true);
            switchboard [1].SetActive (false);
        }
    }

    public override void BgAction (int num)
    {
        base.BgAction (num);
    }

    protected override void BattleEvent ()
    {
        base.BattleEvent ();
    }

    public void SwitchBoardToggle()
    {
        if (!switchboard_state) 
        {
            switchboard [1].SetActive (true);
            switchboard [0].SetActive (false);
            switchboard_state = true;
        }
        else
        {
            switchboard [0].SetActive (true);
            switchboard [1].SetActive (false);
            switchboard_state = false;
        }
    }

    /// <summary>
    /// Plays the St16_Clear line for the step where input_clear goes from 1 to 2.
    /// </summary>
    IEnumerator St16_SamShow()
    {
        UpscreenShow("TextUp","Upscreen");
        SerifuShow ("St16_Clear", 0, "stage");
        yield return StartCoroutine(SamShow());
        ui.tool.top.obj.SetActive (false);
    }

    /// <summary>
    /// Runs when the second screw pair is cleared; it hides the cover top and reveals the manual.
    /// </summary>
    void St16CoverRemove()
    {
        this.st15_cover_top.SetActive (false);
        this.st16_manual.SetActive (true);

        SerifuShow ("St16CoverRemove", 0, "stage");
    }

    void InputAfter()
    {
        SerifuShow ("St16_InputDial2", 0, "stage");
        this.input_clear++;
    }

    /// <summary>
    /// Calls StopMusic with 1.0f, hides the bottom bar and shows st16_black for 5 seconds, plays
    /// the st16_gun sound, waits 3 more seconds, then restores the bar and sets clear_flg before
    /// the St16_Clear2 text, so the back press that dismisses that text ends the stage.
    /// </summary>
    IEnumerator St16_Clear()
    {
        AudioController.StopMusic (1.0f);
        ui.tool.bottom.obj.SetActive(false);
        this.st16_black.SetActive(true);
        this.st16_tag.gameObject.SetActive(false);
        yield return new WaitForSeconds (5.0f);
        AudioController.Play("st16_gun");
        yield return new WaitForSeconds (3.0f);
        ui.tool.bottom.obj.SetActive(true);
        this.clear_flg = true;
        UpscreenShow("TextUp","Upscreen");
        SerifuShow ("St16_Clear2", 0, "stage");
    }
}
