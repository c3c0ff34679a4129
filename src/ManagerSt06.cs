/*
 * Drives one stage through two counters: zombies_event, which moves from 0 to 6 across the upper
 * door, dialog closes, the signal item and the guard, and zombie_cnt, which chains three battles.
 * After the signal is used on the guard and the tutorial panel is closed through
 * TutorialBattle02Close, battles with zombie sets 3, 4 and 5 follow. Separately, the pipe clears
 * the barricade and a toggle puzzle enables the cabinet. The cabinet slide sets clear_flg, so the
 * next dialog close runs StageClear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ManagerSt06 : GameManager {
    bool intro_flg;

    public GameObject st06_pipe;
    public GameObject st06_sig;
    public GameObject st06_barricade;
    public GameObject st06_barricade_dummy;

    public GameObject st06_guard;

    public GameObject town_door;

    public GameObject tutorial_battle02;

    /// <summary>
    /// When the steps come in this order: 0 at start, 1 while ZombiesCome runs, 2 after its dialog,
    /// 3 after the ZombiesEvent dialog, 4 after the signal is picked up, 5 after it is used on the
    /// guard, and 6 once the tutorial panel is shown.
    /// </summary>
    int zombies_event;
    /// <summary>
    /// Counts battle ends. At 0 and 1 the next battle is started with zombie sets 4 and 5; at 2 the
    /// zombie group is hidden.
    /// </summary>
    int zombie_cnt;
    public GameObject st06_zombies;
    public Quest_ToggleObject st06_select;
    public GameObject st06_input;
    public GameObject town_cabinet;

    public SpriteController st08_water;
    bool st08_water_tgl;

    protected override IEnumerator Start() {
        yield return StartCoroutine(base.Start());

        ui.tool.top.obj.SetActive(false);

        UpscreenShow("TextUp", "Upscreen");
        SerifuShow("Intro", 0, "stage");
    }

    public override void Gimmic(string Name) {
        base.Gimmic(Name);
        switch (Name) {
            case "St06_Pipe":
                st06_pipe.SetActive(false);
                ItemGet(1, "st06_item_pipe", true);//pipe

                SerifuShow("St06_Pipe", 0, "stage");
                break;
            case "St06_Barricade":
                // The pipe (item 1) removes both barricade objects and enables the town door's
                // collider.
                if (item.state == "Item1_use") {
                    st06_barricade.SetActive(false);
                    st06_barricade_dummy.SetActive(false);
                    town_door.GetComponent<Collider>().enabled = true;

                    ItemUse(1);

                    SerifuShow("St06_Barricade2", 0, "stage");
                }
                else {
                    SerifuShow("St06_Barricade", 0, "stage");
                }
                break;
            case "St06_DoorGuard":
                // The signal only works on the guard at step 4; at step 3, or at step 4 without
                // the signal in use, the guard just talks.
                if (item.state == "Item2_use" && zombies_event == 4) {
                    zombies_event += 1;
                    SerifuShow("St06_Zombies3", 0, "stage");
                }
                else if (zombies_event == 3 || zombies_event == 4) {
                    SerifuShow("St06_Guard", 0, "stage");
                }

                break;
            case "Town_Up_Door":
                if (zombies_event == 0) {
                    StartCoroutine(ZombiesCome());
                }
                break;
            case "Cmn_Room_Soldier":
                // The hand view is offered only at step 3, before the signal is picked up.
                if (zombies_event == 3) {
                    UpscreenChange("St06_Hand");
                }

                break;
            case "Town_Up_Slide":
                // clear_flg doubles as a one-shot guard, so the cabinet dialog and the screen lock
                // are not repeated.
                if (!clear_flg) {
                    clear_flg = true;
                    ScreenLock(true);
                    ui.tool.top.obj.SetActive(false);

                    SerifuShow("St06_Cabinet", 0, "stage");
                }

                break;

            case "St06_Sig":
                st06_sig.SetActive(false);
                ItemGet(2, "st06_item_sig", true);

                SerifuShow("St06_Sig", 0, "stage");

                zombies_event += 1;

                break;

            case "St06_InputSelect":
                SerifuShow("St06_Input", 0, "stage");

                break;
            case "St06_Seat":
                SerifuShow("St06_Seat", 0, "stage");
                break;
            case "Cmn_Town_Hydrant":
                if (!st08_water_tgl) {
                    StartCoroutine("WaterAnimation");
                    st08_water_tgl = true;
                }
                break;
        }


        // Toggle buttons are named InputSelect_0N. Stripping the prefix gives N, and ToggleInput
        // is zero-based, so InputSelect_03 toggles index 2. St06_InputSelect lacks the prefix and
        // is handled only by the switch. A name that fails to parse leaves num at 0 and passes -1.
        if (Name.Contains("InputSelect_0")) {
            int num;
            int.TryParse(Name.Replace("InputSelect_0", string.Empty), out num);

            st06_select.ToggleInput(num - 1);

            st06_select.ToggleCheck();

            if (st06_select.input_state == "input_clear") {
                InputAfter();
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

        // In this else-if chain, at most one step advances per dialog close.
        if (zombies_event == 1) {
            zombies_event += 1;
            StartCoroutine(ZombiesEvent());
        }
        else if (zombies_event == 2) {
            zombies_event += 1;
            ui.tool.top.obj.SetActive(true);
        }
        else if (zombies_event == 5) {
            zombies_event += 1;

            tutorial_battle02.SetActive(true);
            ScreenLock(true);
        }

        if (clear_flg) {
            UpscreenClose();
            StartCoroutine(StageClear());
        }
    }

    public override void BgAction(int num) {
        base.BgAction(num);
    }

    protected override void BattleEvent() {
        base.BattleEvent();

        if (zombie_cnt == 0) {
            zombie_cnt += 1;
            StartCoroutine(ZombieEvent2(4));
        }
        else if (zombie_cnt == 1) {
            zombie_cnt += 1;
            StartCoroutine(ZombieEvent2(5));
        }
        else if (zombie_cnt == 2) {
            zombie_cnt += 1;
            st06_zombies.SetActive(false);

            UpscreenShow("TextUp", "Upscreen");
            SerifuShow("St06_Zombies4", 0, "stage");
        }
    }

    IEnumerator ZombiesCome() {
        zombies_event += 1;
        ChangeScreenLock(true);

        yield return new WaitForSeconds(1.0f);

        screen.blocker.SetActive(false);

        ui.tool.bottom.obj.SetActive(true);
        st06_guard.SetActive(true);

        SerifuShow("St06_Zombies", 0, "stage");
    }

    IEnumerator ZombiesEvent() {
        GunDoorToggle();
        ChangeScreenLock(true);

        yield return new WaitForSeconds(0.5f);

        ChangeScreenLock(false);

        UpscreenShow("TextUp", "Upscreen");
        SerifuShow("St06_Zombies2", 0, "stage");
    }

    /// <summary>
    /// Called from outside this class when the tutorial panel closes. It hides the guard, calls
    /// GunDoorToggle a second time (the first call is in ZombiesEvent), and starts the first battle
    /// with zombie set 3.
    /// </summary>
    public void TutorialBattle02Close() {
        tutorial_battle02.SetActive(false);
        st06_guard.SetActive(false);
        GunDoorToggle();
        StartCoroutine(ZombieEvent2(3));
    }

    /// <summary>
    /// Locks input while ZombieShow(num) plays, then unlocks and starts the battle. Each battle end
    /// reaches BattleEvent, which chooses the next num.
    /// </summary>
    IEnumerator ZombieEvent2(int num) {
        ChangeScreenLock(true);

        yield return StartCoroutine(commons.zombie.ZombieShow(num));

        ChangeScreenLock(false);

        StartBattle(2, 2f);
    }

    /// <summary>
    /// The cabinet becomes usable only from here, after the toggle puzzle is solved.
    /// </summary>
    void InputAfter() {
        SerifuShow("St06_InputClear", 0, "stage");
        st06_input.SetActive(false);
        town_cabinet.GetComponent<Collider>().enabled = true;
    }

    /// <summary>
    /// Two-frame water loop: frames 0 and 1 at 0.08 s each, then restarted by name.
    /// </summary>
    IEnumerator WaterAnimation() {
        st08_water.ChangeNum(0);
        yield return new WaitForSeconds(0.08f);

        st08_water.ChangeNum(1);
        yield return new WaitForSeconds(0.08f);

        StartCoroutine("WaterAnimation");
    }
}
