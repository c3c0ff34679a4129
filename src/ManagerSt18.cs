/*
 * Runs a stage with a vine, a plate slot and an input panel. Gimmic hands out the herbicide,
 * scalpel and plate as items 1 to 3 and checks which item is selected at each target. Herbicide on
 * the vine starts VineDead and sets use_herbicide, which the scalpel needs before it can cut the
 * vine and reveal the plate. Setting the plate shows the input panel, solving it sets clear_input,
 * and BackBtnAction then turns that into clear_flg and, one press later, StageClear.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ManagerSt18 : GameManager
{
    private bool intro_flg;

    public GameObject st18_herbicide;
    public GameObject st18_scalpel;
    public GameObject st18_plate;

    /// <summary>
    /// Set when herbicide is used on the vine; the scalpel branch checks it, so cutting before
    /// spraying gives St17_Vine4.
    /// </summary>
    private bool use_herbicide;

    public GameObject st17_vine;
    public GameObject st18_vine_dead_01;
    public GameObject st18_vine_dead_02;

    public GameObject st18_plate_set;

    public GameObject st18_inputselect;
    public Quest_ToggleObject st18_select;

    /// <summary>
    /// Set by InputAfter and taken up by the next back press, which moves it into clear_flg.
    /// </summary>
    private bool clear_input;

    protected override IEnumerator Start ()
    {
        yield return StartCoroutine (base.Start());

        ui.tool.top.obj.SetActive (false);

        UpscreenShow("TextUp","Upscreen");
        SerifuShow ("Intro", 0, "stage");
    }

    public override void Gimmic (string Name)
    {
        base.Gimmic (Name);

        switch(Name)
        {
            case "St17_Vine":
                // Branch order: herbicide first, then the scalpel after spraying, then the scalpel
                // before spraying, then any other tap.
                if(item.state == "Item1_use")
                {
                    ItemUse(1);
                    this.use_herbicide = true;
                    StartCoroutine(VineDead());
                }
                else if(item.state == "Item2_use" && this.use_herbicide == true)
                {
                    ItemUse(2);
                    st17_vine.SetActive(false);
                    st18_vine_dead_01.SetActive(false);
                    st18_vine_dead_02.SetActive(true);
                    st18_plate.SetActive(true);
                    SerifuShow("St17_Vine3",0,"stage");
                }
                else if(item.state == "Item2_use")
                {
                    SerifuShow("St17_Vine4",0,"stage");
                }
                else
                {
                    SerifuShow("St17_Vine",0,"stage");
                }
                break;

            case "St18_Herbicide":
                this.st18_herbicide.SetActive(false);
                ItemGet (1, "st18_item_herbicide", true);
                SerifuShow("St18_Herbicide",0,"stage");
                break;

            case "St18_Scalpel":
                this.st18_scalpel.SetActive(false);
                ItemGet (2, "st18_item_scalpel", true);
                SerifuShow("St18_Scalpel",0,"stage");
                break;

            case "St18_Plate":
                this.st18_plate.SetActive(false);
                ItemGet (3, "st18_item_plate", true);
                SerifuShow("St18_Plate",0,"stage");
                break;

            case "St18_Plate_Set":
                if(item.state == "Item3_use")
                {
                    ItemUse(3);
                    // The sprite shows the placed plate, and the collider is turned off so the
                    // slot takes one plate.
                    this.st18_plate_set.GetComponent<SpriteRenderer>().enabled = true;
                    this.st18_plate_set.GetComponent<Collider>().enabled = false;
                    this.st18_inputselect.SetActive(true);
                    SerifuShow("St18_Plate_Set",0,"stage");
                }
                else
                {
                    SerifuShow("St18_Plate_Set2",0,"stage");
                }
                break;

            case "St18_InputSelect":
                SerifuShow("St18_InputSelect",0,"stage");
                break;

            case "St18_Shutter_Btn":
                SerifuShow("St18_Shutter_Btn",0,"stage");
                break;

            case "St18_Vine_Cut":
                SerifuShow ("St18_Vine_Cut", 0, "stage");
                break;

            case "St18_Bulge":
                SerifuShow ("St18_Bulge", 0, "stage");
                break;
        }

        //「InputSelect_0」を含む文字列だった場合
        if (Name.Contains("InputSelect_0") == true)
        {
            int num = 0;
            // Same 1-based numbering as the other stages: InputSelect_01 toggles index 0.
            int.TryParse (Name.Replace ("InputSelect_0", string.Empty), out num);
            this.st18_select.ToggleInput (num - 1);
            this.st18_select.ToggleCheck ();

            if (this.st18_select.input_state == "input_clear") 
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

        // The first back press closes the intro text and shows the top tool bar that Start hid.
        if (intro_flg == false) 
        {
            ui.tool.top.obj.SetActive (true);
            intro_flg = true;
        }

        // Two back presses end the stage: the one after InputAfter moves clear_input into
        // clear_flg and shows St18_PowerOn, and the one that closes that text finds clear_flg set
        // and starts StageClear.
        if (clear_flg == true)
        {
            UpscreenClose();
            StartCoroutine (StageClear ());
        }
        else if(this.clear_input == true)
        {
            this.clear_flg = true;
            this.clear_input = false;

            UpscreenClose();
            UpscreenShow("TextUp","Upscreen");
            SerifuShow ("St18_PowerOn", 0, "stage");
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
    /// Input is locked for the 1 second given to the first dead-vine fade; the St17_Vine2 line
    /// follows.
    /// </summary>
    IEnumerator VineDead()
    {
        ChangeScreenLock(true);
        this.st18_vine_dead_01.GetComponent<TweenAlpha>().PlayForward();
        yield return new WaitForSeconds (1.0f);
        ChangeScreenLock (false);
        SerifuShow ("St17_Vine2", 0, "stage");
    }

    void InputAfter()
    {
        SerifuShow ("St18_InputSelect2", 0, "stage");
        this.clear_input = true;
    }
}
