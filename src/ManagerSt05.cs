/*
 * Runs one stage's puzzle chain through counters and flags. They advance when the player touches
 * named objects (Gimmic), closes a dialog (BackBtnAction), changes background (BgAction) or ends a
 * battle (BattleEvent). The hose is given at start. A barricade yields a torch, which is lit at
 * the burning car and used on a zombie, while a key and a wrench open the tool box and the hydrant
 * cover. Using the hose on the hydrant leads to FireOff, which sets clear_flg so that the next
 * dialog close starts StageClear. Many steps only take effect on the following dialog close, so
 * the order of these calls matters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ManagerSt05 : GameManager {
    bool intro_flg;
    public GameObject fire_obj_car;
    public GameObject fire_obj_wood;
    bool wood_burn;
    public GameObject fire_obj_zombie;
    public GameObject smoke;
    /// <summary>
    /// Fence progress: 0 until the fence is touched with no barricade taken, 1 while the ZombieCome
    /// dialog is open, and 2 once BackBtnAction has closed that dialog.
    /// </summary>
    int check_fance;
    /// <summary>
    /// Zombie encounter progress: 1 after the barricade is taken, 2 when background 1 is next
    /// shown, 3 when that dialog closes and the battle starts, and 4 after the battle ends and the
    /// second zombie appears.
    /// </summary>
    int get_barricade;
    public GameObject st02_barricade;
    public GameObject st05_zombie_01;
    public GameObject st05_zombie_02;
    public TweenAlpha st05_zombie_03;
    bool zombie_burn;
    public GameObject tool_box;
    public GameObject st01_tool_box;
    public GameObject st03_hydrant_cover;
    public GameObject st05_hydrant;
    bool use_hose;
    public GameObject st05_key;
    public GameObject st05_wrench;
    /// <summary>
    /// Goes to 1 when the wrench is picked up and to 2 on the next dialog close, so the chair line
    /// is shown only once.
    /// </summary>
    int key_use;
    public SpriteController st08_water;
    bool st08_water_tgl;
    bool use_wrench;

    protected override IEnumerator Start() {
        fire_obj_car.SetActive(true);

        // Slot 1 holds the hose from the start, ready for the hydrant later.
        ItemGet(1, "st04_item_hose", false);//hose

        yield return StartCoroutine(base.Start());

        ui.tool.top.obj.SetActive(false);

        UpscreenShow("TextUp", "Upscreen");
        SerifuShow("Intro", 0, "stage");
    }

    protected override void StageUpdate() {
        base.StageUpdate();

        // Re-shows the wood fire and sets wood_burn whenever the item state is Item3_up, so the
        // next BackBtnAction hides it again.
        if (item.state == "Item3_up") {
            wood_burn = true;
            fire_obj_wood.SetActive(true);
        }
    }

    public override void Gimmic(string Name) {
        base.Gimmic(Name);
        switch (Name) {
            case "St01_ToolBox":
                // The key (item 4) enables the tool box's collider and hides the closed box
                // object; without the key, only a description is shown.
                if (item.state == "Item4_use") {
                    ItemUse(4);

                    tool_box.GetComponent<Collider>().enabled = true;
                    st01_tool_box.SetActive(false);

                    SerifuShow("St05_UseKey", 0, "stage");
                }
                else {
                    SerifuShow("St01_ToolBox", 0, "stage");
                }
                break;
            case "St03_Car":
                // Using the unlit torch (item 2) on the car swaps it for the lit torch in slot 3
                // and shows the wood fire until the next dialog close.
                if (item.state == "Item2_use") {
                    ItemUse(2);

                    ItemGet(3, "st05_item_torch_02", true);

                    SerifuShow("St05_Torch_02", 0, "stage");

                    fire_obj_wood.SetActive(true);
                    wood_burn = true;
                }
                else {
                    UpscreenShow("TextUp", "Upscreen");
                    SerifuShow("St03_Car", 0, "stage");
                }
                break;
            case "St03_Hydrant_Cover":
                // The wrench (item 5) swaps the cover for the hydrant and starts the looping water
                // animation; use_wrench then also lets Cmn_Town_Hydrant start it.
                if (item.state == "Item5_use") {
                    use_wrench = true;
                    st08_water.gameObject.SetActive(true);
                    StartCoroutine("WaterAnimation");

                    ItemUse(5);

                    st03_hydrant_cover.SetActive(false);
                    st05_hydrant.SetActive(true);

                    SerifuShow("St05_Hydrant_Cover", 0, "stage");
                }
                else {
                    SerifuShow("St03_Hydrant_Cover", 0, "stage");
                }
                break;
            case "St05_Hydrant":
                if (item.state == "Item1_use") {
                    ItemUse(1);

                    // FireOff is not started here; BackBtnAction starts it when this dialog is
                    // closed.
                    use_hose = true;

                    UpscreenClose();
                    UpscreenShow("TextUp", "Upscreen");

                    SerifuShow("St05_Hydrant", 0, "stage");
                }

                break;
            case "St02_Barricade_02":
                // Before the fence event the barricade only shows text. Afterwards (check_fance 1
                // or 2) it gives the torch in slot 2, hides itself and moves get_barricade to 1.
                if (check_fance == 0) {
                    UpscreenShow("TextUp", "Upscreen");
                    SerifuShow("St02_Barricade_02", 0, "stage");
                }
                else {
                    ItemGet(2, "st05_item_torch_01", true);//torch
                    SerifuShow("St05_Torch_01", 0, "stage");

                    st02_barricade.SetActive(false);
                    get_barricade++;
                }
                break;
            case "Cmn_Town_Fence":
                // Both branches need the barricade still in place. The first touch starts
                // ZombieCome; once that dialog is closed (check_fance 2), the fence only shows a
                // line.
                if (check_fance == 0 && get_barricade <= 0) {
                    check_fance += 1;
                    StartCoroutine(ZombieCome());
                }
                else if (check_fance == 2 && get_barricade <= 0) {
                    SerifuShow("St05_Fance2", 0, "stage");
                }
                break;
            case "St05_Zombie_02":
                // The lit torch consumes item 3, puts out the wood fire and burns the zombie.
                // zombie_burn only turns true at the end of ZombieBurned, so until then the
                // unburned-text branch applies.
                if (item.state == "Item3_use") {
                    ItemUse(3);

                    fire_obj_wood.SetActive(false);
                    wood_burn = false;
                    StartCoroutine(ZombieBurned());
                }
                else if (!zombie_burn) {
                    UpscreenShow("TextUp", "Upscreen");
                    SerifuShow("St05_Zombie3", 0, "stage");
                }
                else if (zombie_burn) {
                    UpscreenShow("St05_Zombie_Dead", "Upscreen");
                    SerifuShow("St05_Zombie_Dead", 0, "stage");
                }
                break;
            case "St05_Key":
                st05_key.SetActive(false);
                ItemGet(4, "st05_item_key", true);//key

                SerifuShow("St05_Key", 0, "stage");
                break;
            case "St05_Wrench":
                st05_wrench.SetActive(false);
                ItemGet(5, "st05_item_wrench", true);//wrench

                SerifuShow("St05_Wrench", 0, "stage");

                key_use++;
                break;
            case "Cmn_Town_Hydrant":
                // Starts the water loop at most once, and only after the wrench has been used on
                // the cover.
                if (use_wrench && !st08_water_tgl) {
                    StartCoroutine("WaterAnimation");
                    st08_water_tgl = true;
                }
                break;
            case "St05_Rice":
                StartCoroutine(TrophyGetEvent(16));
                break;

        }
    }

    public override void TextAction(string eve) {
        base.TextAction(eve);
    }

    public override void BackBtnAction() {
        base.BackBtnAction();
        // Each check below runs on every dialog close, in this order. Most of them are one-shot
        // because they move their counter past the value they test.
        if (clear_flg) {
            StartCoroutine(StageClear());
        }
        if (!intro_flg) {
            intro_flg = true;
            ui.tool.top.obj.SetActive(true);
        }
        // BgAction sets get_barricade to 2; moving it to 3 here keeps ZombieEvent2 and its battle
        // from starting twice.
        if (get_barricade == 2) {
            get_barricade += 1;
            StartCoroutine(ZombieEvent2());
        }
        if (wood_burn) {
            wood_burn = false;
            fire_obj_wood.SetActive(false);
        }

        // use_hose stays true until FireOff finishes two seconds later.
        if (use_hose) {
            StartCoroutine(FireOff());
        }
        if (key_use == 1) {
            key_use += 1;
            SerifuShow("Cmn_Room_Chair", 0, "cmn");
        }
        if (check_fance == 1) {
            ui.tool.top.obj.SetActive(true);
            check_fance += 1;
        }
    }

    public override void BgAction(int num) {
        base.BgAction(num);

        if (num == 0) {
            // On background 0, the zombie fire is hidden once the zombie has burned.
            if (zombie_burn && fire_obj_zombie != null) {
                fire_obj_zombie.SetActive(false);
            }

            fire_obj_car.SetActive(false);
        }

        // Moving from 1 to 2 makes the first zombie appear only on the first visit to background 1
        // after the barricade is taken.
        if (get_barricade == 1 && num == 1) {
            get_barricade += 1;
            StartCoroutine(ZombieEvent());
        }

        // The car fire is shown on background 1 until it is put out, and is hidden everywhere else.
        if (num == 1 && !clear_flg) {
            fire_obj_car.SetActive(true);
        }
        else {
            fire_obj_car.SetActive(false);
        }

    }

    protected override void BattleEvent() {
        base.BattleEvent();

        // Only the battle started by ZombieEvent2 (get_barricade 3) reveals the second zombie;
        // with the counter at 4, later battle ends do nothing here.
        if (get_barricade == 3) {
            get_barricade += 1;

            st05_zombie_02.SetActive(true);
            UpscreenShow("TextUp", "Upscreen");
            SerifuShow("St05_Zombie2", 0, "stage");
        }
    }

    IEnumerator ZombieCome() {
        ChangeScreenLock(true);

        yield return new WaitForSeconds(1.0f);

        // Only the blocker and the bottom toolbar are restored here; BackBtnAction turns the top
        // toolbar back on when check_fance is 1.
        screen.blocker.SetActive(false);

        ui.tool.bottom.obj.SetActive(true);

        SerifuShow("St05_Fance", 0, "stage");
    }

    IEnumerator ZombieEvent() {
        ChangeScreenLock(true);

        st05_zombie_01.GetComponent<TweenAlpha>().PlayForward();

        yield return new WaitForSeconds(1.0f);

        screen.blocker.SetActive(false);

        ui.tool.bottom.obj.SetActive(true);

        UpscreenShow("TextUp", "Upscreen");
        SerifuShow("St05_Zombie", 0, "stage");
    }
    IEnumerator ZombieEvent2() {
        ChangeScreenLock(true);

        st05_zombie_01.GetComponent<TweenAlpha>().PlayReverse();
        // The faded-in zombie sprite is reversed and hidden so that the zombie from
        // commons.zombie.ZombieShow(2) takes its place before the battle.
        st05_zombie_01.SetActive(false);

        yield return StartCoroutine(commons.zombie.ZombieShow(2));

        ChangeScreenLock(false);

        StartBattle(1, 3f);
    }

    IEnumerator ZombieBurned() {
        ChangeScreenLock(true);
        fire_obj_zombie.SetActive(true);

        yield return new WaitForSeconds(0.5f);

        st05_zombie_03.PlayForward();

        yield return new WaitForSeconds(2.0f);

        ChangeScreenLock(false);
        // Set last, so the dead-zombie text appears only after the 2.5-second burn sequence.
        zombie_burn = true;
    }

    IEnumerator FireOff() {
        ChangeScreenLock(true);
        fire_obj_car.SetActive(false);
        smoke.SetActive(true);

        yield return new WaitForSeconds(2.0f);

        ChangeScreenLock(false);

        UpscreenShow("TextUp", "Upscreen");
        SerifuShow("St05_Hydrant2", 0, "stage");
        // clear_flg makes the next BackBtnAction start StageClear.
        clear_flg = true;
        use_hose = false;
    }

    /// <summary>
    /// Alternates frames 0 and 1 every 0.08 s, then starts a fresh copy of itself by name, so the
    /// loop keeps going with one full cycle about every 0.16 s.
    /// </summary>
    IEnumerator WaterAnimation() {
        st08_water.ChangeNum(0);
        yield return new WaitForSeconds(0.08f);

        st08_water.ChangeNum(1);
        yield return new WaitForSeconds(0.08f);

        StartCoroutine("WaterAnimation");
    }
}
