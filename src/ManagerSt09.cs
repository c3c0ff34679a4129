/*
 * Runs a short stage. Using the glass item on the rope removes it and lets the first-aid kit be
 * picked up, while a toggle puzzle unlocks the clear. Solving the puzzle sets input_clear. The
 * next dialog close shows the first-aid view, swaps the closed kit for the open one and sets
 * clear_flg, and the close after that starts StageClear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ManagerSt09 : GameManager {
    bool intro_flg;

    public GameObject st09_glass;
    public GameObject st09_firstaid;
    public GameObject st09_firstaid_dummy;
    public GameObject st09_rope;

    public GameObject subway_turn;

    public GameObject firstaid_close;
    public GameObject firstaid_open;

    public Quest_ToggleObject st09_select;
    /// <summary>
    /// Set by InputAfter and read in BackBtnAction.
    /// </summary>
    bool input_clear;

    protected override IEnumerator Start() {
        yield return StartCoroutine(base.Start());

        ui.tool.top.obj.SetActive(false);

        UpscreenShow("TextUp", "Upscreen");
        SerifuShow("Intro", 0, "stage");
    }

    public override void Gimmic(string Name) {
        base.Gimmic(Name);
        switch (Name) {
            case "St09_Cargo":
                SerifuShow("St09_Cargo", 0, "stage");
                break;
            case "St09_Lift":
                UpscreenShow("TextUp", "Upscreen");
                SerifuShow("St09_Lift", 0, "stage");
                break;
            case "St09_Rod":
                UpscreenShow("TextUp", "Upscreen");
                SerifuShow("St09_Rod", 0, "stage");
                break;
            case "St09_Coin":
                UpscreenShow("TextUp", "Upscreen");
                SerifuShow("St09_Coin", 0, "stage");
                break;

            case "St09_Glass":
                st09_glass.SetActive(false);
                ItemGet(1, "st09_item_glass", true);

                SerifuShow("St09_Glass", 0, "stage");
                break;
            // The kit and its dummy are both hidden when the kit becomes item 2.
            case "St09_Firstaid":
                st09_firstaid.SetActive(false);
                st09_firstaid_dummy.SetActive(false);
                ItemGet(2, "st09_item_firstaid", true);

                SerifuShow("St09_Firstaid", 0, "stage");
                break;
            case "St09_Rope":
                // Glass (item 1) on the rope hides the rope and enables the kit's collider;
                // without it, only text is shown.
                if (item.state == "Item1_use") {
                    ItemUse(1);
                    st09_rope.SetActive(false);
                    st09_firstaid.GetComponent<Collider>().enabled = true;
                }
                else {
                    SerifuShow("St09_Rope2", 0, "stage");
                }
                break;
            case "St09_InputSelect":
                SerifuShow("St09_InputSelect", 0, "stage");

                break;

            case "St09_Hint":
                SerifuShow("St09_Hint", 0, "stage");
                break;
        }

        // Same prefix stripping as the other toggle stages: InputSelect_02 toggles index 1.
        if (Name.Contains("InputSelect_0")) {
            int num;
            int.TryParse(Name.Replace("InputSelect_0", string.Empty), out num);

            st09_select.ToggleInput(num - 1);

            st09_select.ToggleCheck();

            if (st09_select.input_state == "input_clear") {
                InputAfter();
            }
        }
    }

    public override void TextAction(string eve) {
        base.TextAction(eve);

        if (eve == "bandage") {
        }
    }

    public override void BackBtnAction() {
        base.BackBtnAction();
        if (!intro_flg) {
            intro_flg = true;
            ui.tool.top.obj.SetActive(true);
        }
        // clear_flg is tested before input_clear, so the input_clear branch runs once and the next
        // close starts StageClear.
        if (clear_flg) {
            UpscreenClose();
            StartCoroutine(StageClear());
        }
        else if (input_clear) {
            UpscreenClose();
            HideItemMenu();
            ui.tool.top.obj.SetActive(false);

            UpscreenShow("st09_item_firstaid", "Upscreen");

            SerifuShow("St09_Clear", 0, "stage");

            firstaid_close.SetActive(false);
            firstaid_open.SetActive(true);

            clear_flg = true;
        }
    }

    public override void BgAction(int num) {
        base.BgAction(num);
    }

    protected override void BattleEvent() {
        base.BattleEvent();
    }

    /// <summary>
    /// Only records the solve; the visible change waits for the next BackBtnAction.
    /// </summary>
    void InputAfter() {
        SerifuShow("St09_InputSelect2", 0, "stage");
        input_clear = true;
    }
}
