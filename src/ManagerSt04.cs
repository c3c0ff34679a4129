/*
 * Runs a stage built around a fence and a jute bag. A counter walks through a scripted fight. The
 * first fence tap arms it, and later back presses show the battle scene, play a zombie entrance
 * and start the battle; after that, BattleEvent shows a hand at the fence. Separately, the knife
 * turns the bag into tape, and using the tape on the repair spot sets clear_flg, which the next
 * back press turns into StageClear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ManagerSt04 : GameManager
{
    bool intro_flg;

    public GameObject fire_obj;

    /// <summary>
    /// Fight step: 0 untouched, 1 after the first fence tap, 2 to 4 advanced one per back press,
    /// and 5 after the battle ends.
    /// </summary>
    int fence_up;
    public GameObject st04_battle;
    public GameObject st04_hand;

    public GameObject st04_knife;

    public GameObject st04_jutebag;

    public GameObject st04_hose;

    public GameObject st04_tape;

    public GameObject st04_repair;

    public ManagerSt04() { }

    #region
    protected override IEnumerator Start()
    {
        fire_obj.SetActive(true);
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
            case "Cmn_Town_Fence":
                // Only the first fence tap arms the fight, and it shows no dialogue; every later
                // tap shows the fence line.
                if (fence_up == 0)
                {
                    fence_up++;
                }
                else
                {
                    SerifuShow("St04_Fance", 0, "stage");
                }
                break;

            case "St04_Knife":
                st04_knife.SetActive(false);
                ItemGet(1, "st04_item_knife", true);
                SerifuShow("St04_Knife", 0, "stage");
                break;

            case "St04_Jutebag":
                st04_jutebag.SetActive(false);
                ItemGet(2, "st04_item_jutebag", true);
                SerifuShow("St04_Jutebag", 0, "stage");
                break;

            case "St04_Hose":
                st04_hose.SetActive(false);
                ItemGet(3, "st04_item_hose", true);
                SerifuShow("St04_Hose", 0, "stage");
                break;

            case "St04_Up_Jutebag":
                // Using item 1, the knife, on the bag's close-up reveals the tape object.
                if (item.state == "Item1_use")
                {
                    ItemUse(1);
                    st04_tape.SetActive(true);
                }
                break;

            case "St04_Tape":
                // Taking the tape consumes item 2, the bag, and grants item 4, the tape.
                ItemUse(2);
                ItemGet(4, "st04_item_tape", true);
                SerifuShow("St04_Tape", 0, "stage");
                break;

            case "St04_Repair":
                // Only item 4 repairs the spot: the repair sprite appears, its collider is
                // disabled so it cannot be used again, and the stage is marked cleared.
                if (item.state == "Item4_use")
                {
                    ItemUse(4);
                    st04_repair.GetComponent<SpriteRenderer>().enabled = true;
                    st04_repair.GetComponent<Collider>().enabled = false;
                    clear_flg = true;
                    SerifuShow("St04_Repair", 0, "stage");
                }
                else
                {
                    SerifuShow("St04_Repair2",0, "stage");
                }
                break;

            case "St02_Barricade_02":
                UpscreenShow("TextUp", "Upscreen");
                SerifuShow("St02_Barricade_02", 0, "stage");
                break;

            case "St01_ToolBox":
                SerifuShow("St01_ToolBox", 0, "stage");
                break;

            case "St03_Car":
                UpscreenShow("TextUp", "Upscreen");
                SerifuShow("St03_Car", 0, "stage");
                break;

            case "St03_Hydrant_Cover":
                SerifuShow("St03_Hydrant_Cover", 0, "stage");
                break;

            default:
                break;
        }
    }

    public override void TextAction(string eve)
    {
        base.TextAction(eve);
        if (eve == "battle")
        {
        }
    }

    public override void BackBtnAction()
    {
        base.BackBtnAction();
        if (clear_flg == true)
        {
            StartCoroutine(StageClear());
        }

        if (!intro_flg)
        {
            intro_flg = true;
            ui.tool.top.obj.SetActive(true);
        }

        // This else-if chain moves one step per back press. At 1, this press shows the battle
        // scene, closes the up-screen and item menu and hides the top toolbar; the zombie entrance
        // waits for the next press.
        if (fence_up == 1)
        {
            fence_up++;
            st04_battle.SetActive(true);
            UpscreenClose();
            HideItemMenu();
            UpscreenShow("TextUp", "Upscreen");
            SerifuShow("St04_Battle", 0, "stage");
            ui.tool.top.obj.SetActive(false);
        }
        else if (fence_up == 2)
        {
            fence_up++;
            StartCoroutine(ZombieEvent());
        }
        else if (fence_up == 3)
        {
            // The step from 3 to 4 restores the top toolbar and starts the battle; BattleEvent
            // checks for 4.
            fence_up++;
            ui.tool.top.obj.SetActive(true);
            StartBattle(1,10.0f);
        }
    }

    public override void BgAction(int num)
    {
        base.BgAction(num);
        // Fire is shown only on background 1.
        if (num == 1)
        {
            fire_obj.SetActive(true);
        }
        else
        {
            fire_obj.SetActive(false);
        }
    }

    protected override void BattleEvent()
    {
        base.BattleEvent();
        // Runs once, when the battle started at step 4 ends; moving to 5 makes later battles skip
        // it.
        if (fence_up == 4)
        {
            fence_up++;
            st04_battle.SetActive(false);
            st04_hand.SetActive(true);
            UpscreenShow("Cmn_Town_Fence", "Upscreen");
            SerifuShow("St04_Battle2", 0, "stage");
        }
    }

    IEnumerator ZombieEvent()
    {
        ChangeScreenLock(true);
        // Zombie animation 1 plays with the screen locked. Afterwards the blocker is switched off
        // directly and the bottom toolbar is shown before St04_Battle dialogue at index 2.
        yield return StartCoroutine(commons.zombie.ZombieShow(1));
        screen.blocker.SetActive(false);
        ui.tool.bottom.obj.SetActive(true);
        UpscreenShow("TextUp", "Upscreen");
        SerifuShow("St04_Battle", 2, "stage");
    }
    #endregion
}
