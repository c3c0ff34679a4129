/*
 * Runs a stage where umbrellas are placed into stand slots to uncover a key that opens a lock.
 * Gimmic picks up umbrellas into item slots 1 to 3 and routes any Input_Umbrella_ name to
 * UmbrellaInput, which either takes back the umbrella in that slot or places the selected one
 * there. After each tap UmbrellaCheck tests the three required slots; when all hold an umbrella it
 * freezes the stand, removes the cover and shows the key. Using the key (item 4) on the lock sets
 * clear_flg, and the next back press starts StageClear.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ManagerSt17 : GameManager
{
    private bool intro_flg;

    public GameObject[] st17_umbrella;
    public GameObject[] st17_umbrella_top;

    public GameObject st17_stand_cover;
    public GameObject st17_key;

    public GameObject st17_lock;
    public GameObject st17_lock_dummy;
    public GameObject st17_stand_top;

    /// <summary>
    /// Per-slot contents of the stand: 0 for empty, or 1 to 3 for the umbrella item placed there.
    /// With 11 entries, Input_Umbrella_ numbers 1 to 11 map to indices 0 to 10.
    /// </summary>
    private int[] st17_umbrella_pos = new int[11];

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
            case "St17_Umbrella_01":
                st17_umbrella[0].SetActive(false);
                ItemGet (1, "st17_item_umbrella_01", true);
                SerifuShow ("St17_Umbrella", 0, "stage");
                break;

            case "St17_Umbrella_02":
                st17_umbrella[1].SetActive(false);
                ItemGet (2, "st17_item_umbrella_02", true);
                SerifuShow ("St17_Umbrella", 0, "stage");
                break;

            case "St17_Umbrella_03":
                st17_umbrella[2].SetActive(false);
                ItemGet (3, "st17_item_umbrella_03", true);
                SerifuShow ("St17_Umbrella", 0, "stage");
                break;

            case "St17_Key":
                st17_key.SetActive(false);
                ItemGet (4, "st17_item_key", true);
                SerifuShow ("St17_Key", 0, "stage");
                break;

            case "St17_Up_Lock":
                // Without the key selected, the lock tap does nothing.
                if(item.state == "Item4_use")
                {
                    ItemUse(4);
                    this.st17_lock.SetActive(false);
                    this.st17_lock_dummy.SetActive(false);
                    this.clear_flg = true;
                    SerifuShow("St17_OpenGate",0,"stage");
                }
                break;

            case "St17_Door":
                SerifuShow ("St17_Door", 0, "stage");
                break;

            case "St17_Vine":
                SerifuShow ("St17_Vine", 0, "stage");
                break;
        }

        //「Input_Umbrella_」を含む文字列だった場合
        if (Name.Contains("Input_Umbrella_") == true)
        {
            int num = 0;
            // Input_Umbrella_8 leaves "8", so index 7 is used; an unparsable suffix leaves num at
            // 0 and passes -1.
            int.TryParse (Name.Replace ("Input_Umbrella_", string.Empty), out num);
            UmbrellaInput (num - 1);
        }
    }

    public override void TextAction (string eve)
    {
        base.TextAction (eve);
    }

    public override void BackBtnAction ()
    {
        base.BackBtnAction ();

        // The first back press closes the intro text and brings back the top tool bar that Start
        // hid.
        if (intro_flg == false) 
        {
            intro_flg = true;
            ui.tool.top.obj.SetActive (true);
        }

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

    void UmbrellaInput(int num)
    {
        // A filled slot is emptied first, whatever item is selected, and its umbrella returns to
        // its own item slot; only an empty slot accepts the selected umbrella.
        if(st17_umbrella_pos[num] == 1)
        {
            this.st17_umbrella_top [num].GetComponent<SpriteRenderer> ().enabled = false;
            st17_umbrella_pos [num] = 0;
            ItemGet (1, "st17_item_umbrella_01", false);
        }
        else if (st17_umbrella_pos[num] == 2)
        {
            this.st17_umbrella_top [num].GetComponent<SpriteRenderer> ().enabled = false;
            st17_umbrella_pos [num] = 0;
            ItemGet (2, "st17_item_umbrella_02", false);
        }
        else if (st17_umbrella_pos[num] == 3)
        {
            this.st17_umbrella_top [num].GetComponent<SpriteRenderer> ().enabled = false;
            st17_umbrella_pos [num] = 0;
            ItemGet (3, "st17_item_umbrella_03", false);
        }
        else if (item.state == "Item1_use")
        {
            this.st17_umbrella_top [num].GetComponent<SpriteRenderer> ().enabled = true;
            st17_umbrella_pos [num] = 1;
            ItemUse (1);
        }
        else if (item.state == "Item2_use")
        {
            this.st17_umbrella_top [num].GetComponent<SpriteRenderer> ().enabled = true;
            st17_umbrella_pos [num] = 2;
            ItemUse (2);
        }
        else if (item.state == "Item3_use")
        {
            this.st17_umbrella_top [num].GetComponent<SpriteRenderer> ().enabled = true;
            st17_umbrella_pos [num] = 3;
            ItemUse (3);
        }

        // Runs after every tap, including taps that empty a slot or change nothing.
        UmbrellaCheck ();
    }

    void UmbrellaCheck()
    {
        // Any umbrella type counts: the cover opens once indices 1, 2 and 7 (Input_Umbrella_2, _3
        // and _8) each hold one. Umbrellas in _2, _3 and _8 pass; umbrellas in _1, _2 and _3 do
        // not.
        if(st17_umbrella_pos[1] > 0 && st17_umbrella_pos[2] > 0 && st17_umbrella_pos[7] > 0)
        {
            for(int i = 0; i < st17_umbrella_top.Length; i++)
            {
                // Every slot collider is turned off so the solved layout cannot be changed.
                st17_umbrella_top [i].GetComponent<Collider>().enabled = false;
            }

            st17_stand_cover.SetActive (false);
            st17_key.SetActive (true);
            this.st17_stand_top.GetComponent<SpriteRenderer> ().enabled = true;
            SerifuShow ("St17_Cover_Off", 0, "stage");
        }
    }
}
