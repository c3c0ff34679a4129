/*
 * Runs the first stage's script on top of GameManager. Tapped objects arrive by name in Gimmic,
 * which shows dialogue, grants or uses items and advances a step counter. Each later back press
 * moves the script one step, from a zombie scene to a battle tutorial. The battle's end sets the
 * clear flag, which the next back press turns into StageClear. The tutorial screen and the battle
 * tutorial lock the screen until their close methods unlock it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ManagerSt01 : GameManager
{
    public GameObject tutorial_screen;
    public GameObject tutorial_screen_sub;
    /// <summary>
    /// Stays false until TutorialScreenClose runs, so the tutorial screen reappears on each back
    /// press before then.
    /// </summary>
    bool tutorial_screen_flg;

    public GameObject tutorial_menu;
    bool menu_tuto_close;

    public GameObject tutorial_hint;
    public GameObject tutorial_battle01;

    public GameObject st01_soldier_01;
    public GameObject st01_soldier_02;

    public GameObject st01_vaccine;
    /// <summary>
    /// Script step: 0 until the vaccine is used on the hand, 1 when the zombie scene is due, 2 when
    /// the battle tutorial is due, and 3 while the battle runs, which BattleEvent checks for.
    /// </summary>
    int vaccine_event;

    public ManagerSt01() { }

    #region
    protected override IEnumerator Start()
    {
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
            case "St01_Soldier":
                UpscreenShow("St01_Hand", "Upscreen");
                SerifuShow("St01_Hand", 0, "stage");
                break;

            case "St01_Door":
                SerifuShow("St01_Door", 0, "stage");
                break;

            case "St01_Vaccine":
                st01_vaccine.SetActive(false);
                ItemGet(1, "st01_item_vaccine", true);
                SerifuShow("St01_Vaccine", 0, "stage");
                break;

            case "St01_ToolBox":
                SerifuShow("St01_ToolBox", 0, "stage");
                break;

            case "St01_Up_Hand":
                // Only advances when item 1, the vaccine from St01_Vaccine, is the item in use; a
                // plain tap does nothing.
                if (item.state == "Item1_use")
                {
                    ItemUse(1);
                    UpscreenClose();
                    UpscreenShow("TextUp", "Upscreen");
                    SerifuShow("St01_Soldier02", 0, "stage");
                    vaccine_event++;
                }
                break;

            default:
                break;
        }
    }

    public override void TextAction(string eve)
    {
        base.TextAction(eve);
    }

    public override void BackBtnAction()
    {
        base.BackBtnAction();
        // clear_flg is set by BattleEvent, so the stage ends on the first back press after the
        // post-battle dialogue.
        if (clear_flg == true)
        {
            StartCoroutine(StageClear());
        }

        if (!tutorial_screen_flg)
        {
            ChangeScreenLock(true);
            tutorial_screen.SetActive(true);
            tutorial_screen_sub.SetActive(true);
        }

        // One step per back press: with the counter at 1, this press moves it to 2, so the battle
        // tutorial waits for the next press.
        if(vaccine_event == 1)
        {
            vaccine_event++;
            StartCoroutine(ZombieEvent());
        }
        else if(vaccine_event == 2)
        {
            vaccine_event++;
            ChangeScreenLock(true);
            tutorial_battle01.SetActive(true);
        }
    }

    public override void BgAction(int num)
    {
        base.BgAction(num);
    }

    protected override void BattleEvent()
    {
        base.BattleEvent();
        if (vaccine_event == 3)
        {
            st01_soldier_02.SetActive(true);
            UpscreenShow("TextUp", "Upscreen");
            SerifuShow("St01_Soldier04", 0, "stage");
            clear_flg = true;
        }
    }

    IEnumerator ZombieEvent()
    {
        ChangeScreenLock(true);
        // The first soldier is hidden before zombie animation 0 plays, and the screen stays locked
        // until the animation finishes.
        st01_soldier_01.SetActive(false);
        yield return StartCoroutine(commons.zombie.ZombieShow(0));
        ChangeScreenLock(false);
        UpscreenShow("TextUp", "Upscreen");
        SerifuShow("St01_Soldier03", 0, "stage");
    }

    public void TutorialScreenClose()
    {
        ChangeScreenLock(false);
        tutorial_screen.SetActive(false);
        tutorial_screen_sub.SetActive(false);
        // Marks the tutorial as seen and awards trophy 0.
        tutorial_screen_flg = true;
        StartCoroutine(TrophyGetEvent(0));
    }

    public void TutorialBattle01Close()
    {
        ChangeScreenLock(false);
        tutorial_battle01.SetActive(false);
        StartBattle(1,10);
    }

    public void TutorialMenuClose()
    {
        tutorial_menu.SetActive(false);
        menu_tuto_close = true;
        if (AdManager.IsAd)
        {
            AdManager.Instance.RectangleShow("レクタングル");
        }
    }

    public void TutorialHintClose()
    {
        tutorial_hint.SetActive(false);
    }

    public void MenuTutoBtn()
    {
        AdManager.Instance.BannerHide("上段バナー");
        AdManager.Instance.BannerHide("下段バナー");
        // Both banners are hidden on every press, but the rectangle ad returns only when
        // TutorialMenuClose has already run and ads are enabled.
        if (menu_tuto_close == true&& AdManager.IsAd)
        {
            AdManager.Instance.RectangleShow("レクタングル");
        }
    }

    #endregion
}
