/*
 * Runs a stage whose clear path is a toggle puzzle followed by a paged diary reader. Solving the
 * puzzle sets clear_input. Each later dialog close in BackBtnAction then moves one step: first it
 * sets clear_flg and shows a line, then it opens the diary with DiaryOn, and once NextText has
 * paged through and set diary_end, it starts StageClear. The sniper item changes what St07_Shine
 * shows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ManagerSt07 : GameManager {
    bool intro_flg;

    public GameObject st07_diary;
    /// <summary>
    /// Goes to 1 on pickup and to 2 on the next dialog close.
    /// </summary>
    int st07_diary_get;

    public GameObject st07_sniper;

    public Quest_ToggleObject st07_select;
    bool clear_input;

    public GameObject st07_read_diary;
    public TweenAlpha st07_read_bg;
    public TweenAlpha st07_read_obj;
    public GameObject st07_read_label;
    /// <summary>
    /// Index of the next diary page. NextText shows pages 0 to 6 and DiaryOff shows page 7, so
    /// diary_text needs at least eight entries.
    /// </summary>
    int text_cnt;

    [TextArea(5, 5)]
    public string[] diary_text;

    bool diary_end;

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
            case "St07_Diary":
                st07_diary.SetActive(false);
                st07_diary_get += 1;
                ItemGet(1, "st07_item_diary", true);
                SerifuShow("St07_Diary", 0, "stage");
                break;
            case "St07_Sniper":
                st07_sniper.SetActive(false);
                ItemGet(2, "st07_item_sniper", true);

                SerifuShow("St07_Sniper", 0, "stage");
                break;

            case "St07_InputSelect":
                SerifuShow("St07_Up_Diary", 0, "stage");

                break;
            case "St07_Shine":
                // With item 2 in use, the window view is shown instead of the plain text.
                if (item.state == "Item2_use") {
                    UpscreenShow("St07_Window", "Upscreen");
                    SerifuShow("St07_Window", 0, "stage");
                }
                else {
                    UpscreenShow("TextUp", "Upscreen");
                    SerifuShow("St07_Shine", 0, "stage");
                }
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

        // InputSelect_0N toggles index N-1; St07_InputSelect lacks the prefix and only shows its
        // line.
        if (Name.Contains("InputSelect_0")) {
            int num;
            int.TryParse(Name.Replace("InputSelect_0", string.Empty), out num);

            st07_select.ToggleInput(num - 1);

            st07_select.ToggleCheck();

            if (st07_select.input_state == "input_clear") {
                InputAfter();
            }
        }
    }

    public override void TextAction(string eve) {
        base.TextAction(eve);
    }

    public override void BackBtnAction() {
        base.BackBtnAction();

        if (st07_diary_get == 1) {
            st07_diary_get += 1;
        }

        if (!intro_flg) {
            ui.tool.top.obj.SetActive(true);
            intro_flg = true;
        }

        // The newest state is checked first, so each close moves the clear sequence forward
        // exactly one step.
        if (diary_end) {
            UpscreenClose();
            StartCoroutine(StageClear());
        }
        else if (clear_flg) {
            StartCoroutine(DiaryOn());
        }
        else if (clear_input) {
            UpscreenClose();
            HideItemMenu();
            ui.tool.top.obj.SetActive(false);

            clear_flg = true;

            UpscreenShow("TextUp", "Upscreen");
            SerifuShow("St07_InputClear2", 0, "stage");
        }
    }

    public override void BgAction(int num) {
        base.BgAction(num);
    }

    protected override void BattleEvent() {
        base.BattleEvent();
    }

    void InputAfter() {
        SerifuShow("St07_InputClear", 0, "stage");
        clear_input = true;
    }

    /// <summary>
    /// Shows the reader, waits a second, fades the page in, then shows the label, whose text
    /// NextText sets page by page.
    /// </summary>
    IEnumerator DiaryOn() {
        ChangeScreenLock(true);
        st07_read_diary.SetActive(true);

        yield return new WaitForSeconds(1.0f);

        st07_read_obj.PlayForward();
        yield return new WaitForSeconds(1.0f);
        st07_read_label.SetActive(true);

    }

    /// <summary>
    /// Puts the last page (text_cnt 7) on the label, then fades the page and then the background
    /// out one second apart before hiding the reader and restoring the bottom toolbar.
    /// </summary>
    IEnumerator DiaryOff() {
        // label表示
        st07_read_label.GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
        st07_read_label.GetComponent<UILabel>().text = diary_text[text_cnt];

        st07_read_obj.PlayReverse();

        yield return new WaitForSeconds(1.0f);

        st07_read_bg.PlayReverse();
        yield return new WaitForSeconds(1.0f);
        st07_read_diary.SetActive(false);

        screen.blocker.SetActive(false);

        ui.tool.bottom.obj.SetActive(true);

        UpscreenShow("TextUp", "Upscreen");
        SerifuShow("St07_DiaryEnd", 0, "stage");
    }

    /// <summary>
    /// Called from outside this class on each page turn. Calls with text_cnt 0 to 6 show that page
    /// and advance. The eighth call, with text_cnt 7, sets diary_end and closes the reader, so the
    /// following BackBtnAction starts StageClear.
    /// </summary>
    public void NextText() {
        if (text_cnt == 7) {
            diary_end = true;
            StartCoroutine(DiaryOff());
        }
        else {
            AudioController.Play("page");
            st07_read_label.GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
            st07_read_label.GetComponent<UILabel>().text = diary_text[text_cnt];
            text_cnt += 1;
        }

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
