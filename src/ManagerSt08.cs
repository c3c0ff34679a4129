/*
 * Runs a stage of item crafting, a three-digit keypad and a zombie sequence. Two plate parts
 * combine in either order into a plate, which is turned into a clean plate at the water. Every
 * three keypad presses trigger InputCheck; success hides the lock and sets zombie_event to 1. Each
 * dialog close in BackBtnAction then advances zombie_event one step: a zombie reveal, a battle, a
 * hand view, a zombie group, and finally the trophy and StageClear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ManagerSt08 : GameManager {
    bool intro_flg;

    public GameObject st08_plate_01;
    public GameObject st08_plate_02;
    public GameObject st08_plate_up;
    public SpriteController st08_water;
    bool st08_water_tgl;

    public Quest_Tenkey st08_tenkey;
    /// <summary>
    /// Counts presses since the last check; InputCheck runs when the count reaches tenkey_max (3)
    /// and resets it on a wrong code.
    /// </summary>
    int tenkey_cnt;
    int tenkey_max = 3;

    public GameObject st08_lock;

    /// <summary>
    /// 0 until the keypad is solved. Each BackBtnAction moves 1 through 4 forward one step; at 5
    /// the value is not advanced, and the trophy and StageClear are started.
    /// </summary>
    int zombie_event;
    public GameObject st08_zombies;

    protected override IEnumerator Start() {
        yield return StartCoroutine(base.Start());

        ui.tool.top.obj.SetActive(false);

        UpscreenShow("TextUp", "Upscreen");
        SerifuShow("Intro", 0, "stage");
    }

    public override void Gimmic(string Name) {
        base.Gimmic(Name);
        switch (Name) {
            case "St08_Plate_01":
                st08_plate_01.SetActive(false);
                ItemGet(1, "st08_item_parts_01", true);
                SerifuShow("St08_Plate_01", 0, "stage");
                break;
            case "St08_Plate_02":
                st08_plate_02.SetActive(false);
                ItemGet(2, "st08_item_parts_02", true);

                SerifuShow("St08_Plate_02", 0, "stage");
                break;
            case "St08_Up_Parts_01":
                // Using either part on the other consumes slots 1 and 2 and gives the combined
                // plate in slot 3, so the order of combining does not matter.
                if (item.state == "Item2_use") {
                    ItemUse(1);
                    ItemUse(2);

                    ItemGet(3, "st08_item_plate_01", true);

                    SerifuShow("St08_Plate", 0, "stage");

                }
                break;
            case "St08_Up_Parts_02":
                if (item.state == "Item1_use") {
                    ItemUse(1);
                    ItemUse(2);

                    ItemGet(3, "st08_item_plate_01", true);

                    SerifuShow("St08_Plate", 0, "stage");

                }
                break;
            case "Cmn_Town_Hydrant":
                if (!st08_water_tgl) {
                    StartCoroutine("WaterAnimation");
                    st08_water_tgl = true;
                }
                break;
            case "St08_Water":
                // Using the plate (item 3) at the water swaps it for the clean plate in slot 4 and
                // turns off the st08_plate_up collider.
                if (item.state == "Item3_use") {
                    st08_plate_up.GetComponent<Collider>().enabled = false;
                    ItemUse(3);
                    ItemGet(4, "st08_item_plate_02", true);

                    SerifuShow("St08_Plate_Clean", 0, "stage");

                }
                break;
            case "St08_Up_Plate":


                SerifuShow("St08_Plate_Dirt", 0, "stage");

                break;
        }

        // Keys are named InputTenkey_0N; stripping InputTenkey_0 leaves N, so InputTenkey_07 sends
        // 7.
        if (Name.Contains("InputTenkey")) {
            int num;

            int.TryParse(Name.Replace("InputTenkey_0", string.Empty), out num);

            st08_tenkey.TenkeyInput(num);

            tenkey_cnt += 1;

            // The check starts on the third press; the count is reset only when the code is wrong.
            if (tenkey_cnt == tenkey_max) {
                StartCoroutine(InputCheck());
            }
        }
    }

    public override void TextAction(string eve) {
        base.TextAction(eve);
    }

    public override void BackBtnAction() {
        base.BackBtnAction();

        if (!intro_flg) {
            intro_flg = true;
            ui.tool.top.obj.SetActive(true);
        }

        // Only one branch runs per dialog close, so the zombie sequence needs one close per step.
        if (zombie_event == 1) {
            zombie_event += 1;
            UpscreenClose();
            StartCoroutine(ZombieEvent());
        }
        else if (zombie_event == 2) {
            zombie_event += 1;
            ZombieBattle();
        }
        else if (zombie_event == 3) {
            zombie_event += 1;

            UpscreenShow("St08_Hand", "Upscreen");
            SerifuShow("St08_Zombie_Event3", 0, "stage");
        }

        else if (zombie_event == 4) {
            zombie_event += 1;
            StartCoroutine(ZombieEvent2());
        }
        else if (zombie_event == 5) {
            StartCoroutine(TrophyGetEvent(1));
            UpscreenClose();
            StartCoroutine(StageClear());
        }
    }

    public override void BgAction(int num) {
        base.BgAction(num);
    }

    /// <summary>
    /// This line is shown after every battle end; within this class, only ZombieBattle starts a
    /// battle.
    /// </summary>
    protected override void BattleEvent() {
        base.BattleEvent();

        UpscreenShow("TextUp", "Upscreen");
        SerifuShow("St08_Zombie_Event2", 0, "stage");
    }

    IEnumerator WaterAnimation() {
        st08_water.ChangeNum(0);
        yield return new WaitForSeconds(0.08f);

        st08_water.ChangeNum(1);
        yield return new WaitForSeconds(0.08f);

        StartCoroutine("WaterAnimation");
    }

    void InputAfter() {
        SerifuShow("Input_Clear", 0, "stage");
        st08_lock.SetActive(false);
        zombie_event += 1;
    }

    IEnumerator ZombieEvent() {
        ChangeScreenLock(true);

        yield return StartCoroutine(commons.zombie.ZombieShow(5));

        screen.blocker.SetActive(false);

        ui.tool.bottom.obj.SetActive(true);

        UpscreenShow("TextUp", "Upscreen");
        SerifuShow("St08_Zombie_Event", 0, "stage");
    }

    /// <summary>
    /// Runs on the dialog close after ZombieEvent, while zombie_event moves from 2 to 3.
    /// </summary>
    void ZombieBattle() {
        ChangeScreenLock(false);
        StartBattle(1, 5f);
    }

    IEnumerator ZombieEvent2() {
        ChangeScreenLock(true);

        st08_zombies.SetActive(true);

        yield return new WaitForSeconds(1f);

        ChangeScreenLock(false);

        UpscreenShow("TextUp", "Upscreen");
        SerifuShow("St08_Zombie_Event4", 0, "stage");
    }

    /// <summary>
    /// Waits 0.1 s after the third press, then starts TenkeyCheck and reads input_state.
    /// </summary>
    IEnumerator InputCheck() {
        yield return new WaitForSeconds(0.1f);

        StartCoroutine(st08_tenkey.TenkeyCheck());
        if (st08_tenkey.input_state == "input_clear") {
            InputAfter();
        }
        else {
            // On a wrong code the press count starts over, and the upper screen stays locked for
            // one second with the error line before the prompt returns.
            tenkey_cnt = 0;
            SerifuShow("Input_Ng", 0, "stage");
            UpScreenLock(true);

            yield return new WaitForSeconds(1.0f);

            SerifuShow("St08_Input", 0, "stage");
            UpScreenLock(false);
        }
    }
}
