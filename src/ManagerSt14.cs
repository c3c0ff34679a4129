/*
 * Runs one stage's puzzle chain. Gimmic gets the name of each tapped object and either hands out
 * an item, applies the selected item or shows a line of stage text, while StageUpdate watches
 * every frame for the shutter swipe. Placing the hook on the wood sets hook_use, which StageUpdate
 * pairs with item 2 to arm the shutter's Swipe. A downward swipe runs ShutterMove, which lowers
 * the shutter and reveals the hint. Item 3 on the hint makes it visible, the InputSelect buttons
 * feed st14_input until it reports input_clear, and tapping the map sets clear_flg so the next
 * back-button press ends the stage.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ManagerSt14 : GameManager
{
    /// <summary>
    /// Set on the first back-button press, the one that closes the intro text; until then the top
    /// tool bar stays hidden.
    /// </summary>
    private bool intro_flg;

    public GameObject st14_shutter;
    public GameObject st14_shutter_dummy;
    public GameObject st14_shutter_dummy2;
    public GameObject st14_choke;
    public GameObject st14_hook;
    public GameObject st14_wood;
    public GameObject st14_up_hook;
    public GameObject st14_hint;

    /// <summary>
    /// Set once the hook is placed on the wood and cleared when the shutter swipe succeeds;
    /// StageUpdate reads it every frame.
    /// </summary>
    private bool hook_use;
    /// <summary>
    /// Set by ShutterMove after the tween delay; it only picks which line St14_Shutter shows.
    /// </summary>
    private bool shutter_down;

    public Quest_ToggleObject st14_input;
    public GameObject st14_box_top;
    public GameObject st14_up_box;

    protected override IEnumerator Start ()
    {
        yield return StartCoroutine (base.Start());

        ui.tool.top.obj.SetActive (false);
        StartCoroutine(St14_SamShow());
    }

    protected override void StageUpdate ()
    {
        base.StageUpdate ();

        // Swipe stays enabled only while both conditions hold, so a swipe before the hook is
        // placed or without item 2 selected is ignored, and the else branch disables the component
        // again.
        if(hook_use == true && item.state == "Item2_use")
        {
            this.st14_shutter.GetComponent<Swipe>().enabled = true;

            if(this.st14_shutter.GetComponent<Swipe>().swipe == "down")
            {
                ItemUse(2);
                // Clearing hook_use here keeps the next frame from meeting the same condition and
                // starting ShutterMove a second time.
                this.hook_use = false;
                StartCoroutine(this.ShutterMove());
            }
        }
        else
        {
            this.st14_shutter.GetComponent<Swipe>().enabled = false;
        }
    }

    public override void Gimmic (string Name)
    {
        base.Gimmic (Name);

        switch(Name)
        {
            case "St09_Cargo":
                SerifuShow("St09_Cargo",0,"stage");
                break;

            case "St14_Hook":
                st14_hook.SetActive(false);
                ItemGet(1,"st14_item_hook",true);
                SerifuShow("St14_Hook",0,"stage");
                break;

            case "St14_Wood":
                st14_wood.SetActive(false);
                ItemGet(2,"st14_item_wood",true);
                SerifuShow("St14_Wood",0,"stage");
                break;

            case "St14_Choke":
                st14_choke.SetActive(false);
                ItemGet(3,"st14_item_choke",true);
                SerifuShow("St14_Choke",0,"stage");
                break;

            case "St14_Up_Wood":
                // Without item 1 selected this case does nothing and shows no line.
                if (item.state == "Item1_use") 
                {
                    ItemUse(1);
                    st14_up_hook.SetActive(true);

                    SerifuShow("St14_Up_Wood",0,"stage");
                    this.hook_use = true;
                }

                break;

            case "St14_Hint": 
                if (item.state == "Item3_use") 
                {
                    ItemUse(3);
                    // The collider is turned off so the revealed hint cannot take the item again.
                    st14_hint.GetComponent<Collider>().enabled = false;
                    st14_hint.GetComponent<SpriteRenderer>().enabled = true;
                    SerifuShow("St14_Hint",0,"stage");
                }
                else
                {
                    SerifuShow("St14_Hint2",0,"stage");
                }

                break;

            case "St14_Shutter":
                if(this.shutter_down == true)
                {
                    SerifuShow ("St14_Shutter2", 0, "stage");
                }
                else
                {
                    SerifuShow ("St14_Shutter", 0, "stage");
                }

                break;

            case "St14_InputSelect":
                SerifuShow ("St14_InputSelect", 0, "stage");
                break;

            case "St14_Box":
                SerifuShow ("St14_Box", 0, "stage");
                break;

            case "St14_Map":
                // clear_flg only takes effect in BackBtnAction, once the player dismisses the
                // St14_Map line.
                this.clear_flg = true;
                SerifuShow ("St14_Map", 0, "stage");
                break;
        }

        //「InputSelect_0」を含む文字列だった場合
        if (Name.Contains("InputSelect_0") == true)
        {
            // The digits after the prefix give a 1-based button number: InputSelect_03 leaves "3",
            // so button index 2 is toggled; if the rest does not parse, num stays 0 and -1 is
            // passed.
            int num = 0;
            int.TryParse (Name.Replace ("InputSelect_0", string.Empty), out num);
            this.st14_input.ToggleInput (num - 1);
            this.st14_input.ToggleCheck ();

            if (this.st14_input.input_state == "input_clear") 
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

        if (intro_flg == false) 
        {
            intro_flg = true;

            ui.tool.top.obj.SetActive (true);
            SamHide ();
        }

        // With clear_flg set, the back press that dismisses the St14_Map line closes the upper
        // screen and starts StageClear.
        if (clear_flg == true)
        {
            UpscreenClose();
            StartCoroutine (StageClear ());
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
    /// Start hides the top tool bar before starting this coroutine; it shows the intro line and
    /// hides the bar again once SamShow finishes.
    /// </summary>
    IEnumerator St14_SamShow()
    {
        UpscreenShow("TextUp","Upscreen");
        SerifuShow ("Intro", 0, "stage");
        yield return StartCoroutine(SamShow());

        ui.tool.top.obj.SetActive (false);
    }

    /// <summary>
    /// Locks input for the 0.5 seconds the tween is given and disables the shutter's collider
    /// first, so taps cannot reach the shutter while it moves; shutter_down is set and the dummy
    /// shutters are swapped only after the wait.
    /// </summary>
    IEnumerator ShutterMove()
    {
        ChangeScreenLock(true);

        this.st14_shutter.GetComponent<Collider>().enabled = false;
        this.st14_shutter.GetComponent<TweenPosition>().PlayForward();

        yield return new WaitForSeconds(0.5f);

        this.shutter_down = true;

        ChangeScreenLock(false);
        this.st14_hint.SetActive(true);
        this.st14_shutter_dummy.SetActive(false);
        this.st14_shutter_dummy2.SetActive(true);
        SerifuShow ("St14_Shutter2", 0, "stage");
    }

    /// <summary>
    /// Hides the closed box top and shows st14_up_box in its place once the input is solved.
    /// </summary>
    void InputAfter()
    {
        SerifuShow ("St14_InputSelect2", 0, "stage");
        this.st14_box_top.SetActive (false);
        this.st14_up_box.SetActive (true);
    }
}
