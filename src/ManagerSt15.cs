/*
 * Drives a stage that reuses tap targets from earlier stages and adds its own, with Gimmic mapping
 * each tapped name to a line of text, an item pickup, an item use or a lever. The towel is picked
 * up, soaked at the water to become a second towel item, and used on the dirt, which fades out in
 * DirtClean. Taking the towel also reveals the plus piece, whose pickup writes the st16_item_plus
 * key to PlayerPrefs so the next stage can hand it back. Solving st15_input enables the
 * switchboard's collider. Pulling all three levers runs St15LeverAction, which sets clear_flg,
 * shows the train and plays the closing text.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ManagerSt15 : GameManager
{
    private bool intro_flg;
    /// <summary>
    /// Makes the Cmn_Subway_Train line play on the first tap only; later taps do nothing.
    /// </summary>
    private bool first_move;

    public GameObject st14_towel;
    public GameObject st16_plus;
    public GameObject st09_dirt;

    public Quest_ToggleObject st15_input;
    public GameObject st15_inputselect;
    public GameObject st15_switchboard_top;

    /// <summary>
    /// Set when the wet towel is used on the dirt; it picks the St09_Dirt2 line for later taps with
    /// neither towel selected.
    /// </summary>
    private bool clean_dirt;
    /// <summary>
    /// True while switchboard[1] is shown in place of switchboard[0]; SwitchBoardToggle flips it
    /// and BackBtnAction resets it.
    /// </summary>
    private bool switchboard_state;

    public GameObject[] switchboard;

    public GameObject st15_train;
    public GameObject[] st15_lever;
    /// <summary>
    /// Counts pulled levers; each lever disables its own collider when pulled, so it adds one at
    /// most, and the count reaches 3 only after all three.
    /// </summary>
    private int lever_cnt;

    protected override IEnumerator Start ()
    {
        // A carried-over "get" is reset to "not" before base.Start, so the plus piece counts as
        // taken for the next stage only if it is picked up again during this visit.
        if (PlayerPrefs.GetString ("st16_item_plus", "not") == "get")
        {
            PlayerPrefs.SetString ("st16_item_plus", "not");
        }

        yield return StartCoroutine (base.Start());

        ui.tool.top.obj.SetActive (false);

        StartCoroutine(St15_SamShow());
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

            case "Cmn_Subway_Train":
                if (this.first_move == false) 
                {
                    SerifuShow ("St14_Subway_Train", 0, "stage");
                    this.first_move = true;
                }
                break;

            case "St14_Towel":
                st14_towel.SetActive(false);
                // The plus piece becomes visible only once the towel is taken.
                st16_plus.SetActive(true);
                ItemGet(1,"st15_item_towel_01",true);
                SerifuShow("St14_Towel",0,"stage");
                break;

            case "St16_Plus":
                st16_plus.SetActive(false);
                ItemGet(3,"st16_item_plus",true);

                // ManagerSt16.Start reads this key and, on "get", hides its own plus piece and
                // puts it in item slot 3.
                PlayerPrefs.SetString ("st16_item_plus", "get");

                SerifuShow("St16_Plus",0,"stage");
                break;

            case "St15_Water":
                // With the first towel item selected, the water swaps it for the second towel item
                // in slot 2; any other tap shows nothing.
                if(item.state == "Item1_use")
                {
                    ItemUse(1);
                    ItemGet(2,"st15_item_towel_02",true);
                    SerifuShow("St14_Towel2",0,"stage");
                }
                break;

            case "St09_Dirt":
                // Order matters: a wet towel cleans, a dry towel gets its own line, and only then
                // is the cleaned state checked, so item selection takes priority over clean_dirt.
                if(item.state == "Item2_use")
                {
                    ItemUse(2);
                    this.clean_dirt = true;

                    StartCoroutine(DirtClean());
                }
                else if(item.state == "Item1_use")
                {
                    SerifuShow("St09_Dirt3",0,"stage");
                }
                else if(this.clean_dirt == true)
                {
                    SerifuShow("St09_Dirt2",0,"stage");
                }
                else
                {
                    SerifuShow("St09_Dirt",0,"stage");
                }
                break;

            case "St15_SwitchBoard":
                SerifuShow("St15_SwitchBoard",0,"stage");
                break;

            case "St15_Lever_01":
                // Each lever runs the same steps on its own array index: Lever_01 uses
                // st15_lever[0], Lever_02 index 1 and Lever_03 index 2.
                this.st15_lever[0].GetComponent<TweenPosition>().PlayForward();
                this.st15_lever[0].GetComponent<Collider>().enabled = false;
                this.lever_cnt++;

                if(this.lever_cnt == 3)
                {
                    StartCoroutine(St15LeverAction());
                }
                break;

            case "St15_Lever_02":
                this.st15_lever[1].GetComponent<TweenPosition>().PlayForward();
                this.st15_lever[1].GetComponent<Collider>().enabled = false;
                this.lever_cnt++;

                if(this.lever_cnt == 3)
                {
                    StartCoroutine(St15LeverAction());
                }
                break;

            case "St15_Lever_03":
                this.st15_lever[2].GetComponent<TweenPosition>().PlayForward();
                this.st15_lever[2].GetComponent<Collider>().enabled = false;
                this.lever_cnt++;

                if(this.lever_cnt == 3)
                {
                    StartCoroutine(St15LeverAction());
                }
                break;

            case "St15_Driver":
                SerifuShow("St15_Driver",0,"stage");
                break;

            case "St15_Cloth":
                // Tapping the cloth only starts trophy event 17; no item or text changes.
                StartCoroutine (TrophyGetEvent (17));

                break;
        }

        //「InputSelect_0」を含む文字列だった場合
        if (Name.Contains("InputSelect_0") == true)
        {
            // As in the other stages the number after the prefix is 1-based, so InputSelect_02
            // toggles button index 1.
            int num = 0;
            int.TryParse (Name.Replace ("InputSelect_0", string.Empty), out num);
            this.st15_input.ToggleInput (num - 1);
            this.st15_input.ToggleCheck ();

            if (this.st15_input.input_state == "input_clear") 
            {
                InputAfter ();
            }
        }
    }

    public override void TextAction (string eve)
    {
        base.TextAction (eve);
    }

    public override void BackBtnAction ()
    {
        base.BackBtnAction ();

        SamHide ();

        // The clear check runs before the intro and switchboard steps; with clear_flg set, this
        // press starts StageClear and still resets the switchboard below.
        if (clear_flg == true)
        {
            UpscreenClose ();
            StartCoroutine (StageClear ());
        }

        if (intro_flg == false) 
        {
            intro_flg = true;

            ui.tool.top.obj.SetActive (true);
            SamHide ();

        }

        // Leaving the zoomed view returns a toggled switchboard to its first object, so the next
        // St15_Up_SwitchBoard tap starts from switchboard[0].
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

    /// <summary>
    /// Hides the input panel and turns on the switchboard top's collider, so the switchboard top
    /// becomes tappable once the input is solved.
    /// </summary>
    void InputAfter()
    {
        SerifuShow ("St15_InputSelect2", 0, "stage");
        this.st15_inputselect.SetActive (false);
        this.st15_switchboard_top.GetComponent<Collider>().enabled = true;
    }

    /// <summary>
    /// Flips between the two switchboard objects; the switchboard array must hold at least two
    /// entries.
    /// </summary>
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

    IEnumerator St15_SamShow()
    {
        UpscreenShow("TextUp","Upscreen");
        SerifuShow ("Intro", 0, "stage");
        yield return StartCoroutine(SamShow());
        ui.tool.top.obj.SetActive (false);
    }

    /// <summary>
    /// Started by St15LeverAction; it turns off screen.blocker and shows the bottom tool bar before
    /// the St15_Clear line, then hides the top bar once SamShow finishes.
    /// </summary>
    IEnumerator St15_SamShow2()
    {
        screen.blocker.SetActive(false);
        ui.tool.bottom.obj.SetActive(true);
        UpscreenShow("TextUp","Upscreen");
        SerifuShow ("St15_Clear", 0, "stage");
        yield return StartCoroutine(SamShow());
        ui.tool.top.obj.SetActive (false);
    }

    /// <summary>
    /// Input is locked for the 1 second given to the dirt's fade, and the cleaned-dirt line plays
    /// after it.
    /// </summary>
    IEnumerator DirtClean()
    {
        ChangeScreenLock (true);
        st09_dirt.GetComponent<TweenAlpha> ().PlayForward ();
        yield return new WaitForSeconds (1.0f);
        ChangeScreenLock (false);
        SerifuShow ("St09_Dirt2", 0, "stage");
    }

    /// <summary>
    /// Waits 1.5 seconds under the screen lock, then sets clear_flg so the back press that
    /// dismisses the St15_Clear text starts StageClear.
    /// </summary>
    IEnumerator St15LeverAction()
    {
        ChangeScreenLock (true);
        yield return new WaitForSeconds (1.5f);
        this.clear_flg = true;

        this.st15_train.SetActive(true);
        UpscreenClose();
        StartCoroutine(St15_SamShow2());
    }
}
