/*
 * Runs a stage whose goal is a fire hydrant buried under a dust box and rubble. Tearing down a
 * poster sets poster_flg, which turns the dust box from a close-up into an object that slides
 * away. Each rubble piece then enables the next, and the last one reveals the hydrant, whose tap
 * sets clear_flg for the next back press. Background changes toggle a fire object, and the first
 * one plays a timed movement hint. A movement tutorial overlay returns on back presses until it is
 * closed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ManagerSt03 : GameManager
{
    public GameObject tutorial_move;
    public GameObject tutorial_move_sub;
    bool tutorial_move_flg;
    /// <summary>
    /// Set by the first BgAction call, so the FirstMove sequence plays only once.
    /// </summary>
    bool move_first;

    bool intro_flg;
    public GameObject fire_obj;

    public GameObject st03_poster;
    bool poster_flg;

    public GameObject st03_dustbox;
    /// <summary>
    /// Needs at least two entries: index 0 becomes tappable after the dust box moves, and index 1
    /// after index 0 is removed.
    /// </summary>
    public GameObject[] st03_rubble;

    public GameObject town_hydrant;

    public ManagerSt03() { }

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
            case "St03_Car":
                UpscreenShow("TextUp", "Upscreen");
                SerifuShow("St03_Car", 0, "stage");
                break;

            case "Cmn_Town_Poster":
                // Before the poster is removed this shows a hint; afterwards the tap shows nothing
                // here.
                if (!poster_flg)
                {
                    SerifuShow("St03_Poster_01", 0, "stage");
                }
                break;

            case "St03_Poster":
                SerifuShow("St03_Poster_02",0,"stage");
                st03_poster.SetActive(false);
                poster_flg = true;
                break;

            case "St03_Town_DustBox":
                if (!poster_flg)
                {
                    UpscreenShow("Cmn_Town_DustBox", "Upscreen");
                    SerifuShow("Cmn_Town_DustBox", 0, "stage");
                }
                else
                {
                    // After the poster is gone, the box stops taking taps and slides away, and
                    // only then does the first rubble piece accept taps.
                    st03_dustbox.GetComponent<Collider>().enabled = false;
                    st03_dustbox.GetComponent<TweenPosition>().PlayForward();
                    st03_rubble[0].GetComponent<Collider>().enabled = true;
                }
                break;

            case "St03_Rubble_01":
                st03_rubble[0].SetActive(false);
                st03_rubble[1].GetComponent<Collider>().enabled = true;
                break;

            case "St03_Rubble_02":
                st03_rubble[1].SetActive(false);
                town_hydrant.SetActive(true);
                break;

            case "Cmn_Town_Hydrant":
                // The hydrant is shown only after both rubble pieces are removed, so this is the
                // stage's last step.
                clear_flg = true;
                SerifuShow("St03_Town_Hydrant", 0, "stage");
                break;

            case "St02_Barricade_02":
                UpscreenShow("TextUp","Upscreen");
                SerifuShow("St02_Barricade_02", 0, "stage");
                break;

            case "St04_Jutebag":
                SerifuShow("St04_Jutebag", 0, "stage");
                break;

            case "St04_Hose":
                SerifuShow("St04_Hose", 0, "stage");
                break;

            case "St01_ToolBox":
                SerifuShow("St01_ToolBox", 0, "stage");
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
    }

    public override void BackBtnAction()
    {
        base.BackBtnAction();
        if (clear_flg == true)
        {
            StartCoroutine(StageClear());
        }

        // Runs only on the first back press; it sets the top toolbar inactive, as Start left it.
        if (!intro_flg)
        {
            intro_flg = true;
            ui.tool.top.obj.SetActive(false);
        }

        if (!tutorial_move_flg)
        {
            ChangeScreenLock(true);
            tutorial_move.SetActive(true);
            tutorial_move_sub.SetActive(true);
        }
    }

    public override void BgAction(int num)
    {
        base.BgAction(num);
        // Fire is shown only on background 1 and hidden for every other number.
        if (num == 1)
        {
            fire_obj.SetActive(true);
        }
        else
        {
            fire_obj.SetActive(false);
        }

        if (!move_first)
        {
            move_first = true;
            StartCoroutine(FirstMove());
        }
    }

    protected override void BattleEvent()
    {
        base.BattleEvent();
    }

    IEnumerator FirstMove()
    {
        ChangeScreenLock(true);
        // Input stays locked for 1.5 seconds before the movement hint appears.
        yield return new WaitForSeconds(1.5f);
        ChangeScreenLock(false);
        UpscreenShow("TextUp", "Upscreen");
        SerifuShow("FirstMove", 0, "stage");
    }

    public void TutorialMoveClose()
    {
        ChangeScreenLock(false);
        tutorial_move.SetActive(false);
        tutorial_move_sub.SetActive(false);
        tutorial_move_flg = true;
        // Closing marks the movement tutorial as seen and awards trophy 0.
        StartCoroutine(TrophyGetEvent(0));
    }
    #endregion
}
