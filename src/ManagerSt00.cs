/*
 * Stage manager that adds nothing of its own: every override only calls GameManager, so taps, text
 * events, back presses, background changes and battle ends all run the base logic unchanged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ManagerSt00 : GameManager
{
    public ManagerSt00() { }

    #region
    protected override IEnumerator Start()
    {
        yield return StartCoroutine(base.Start());
    }

    public override void Gimmic(string Name)
    {
        base.Gimmic(Name);

        // No gimmick name has a stage-specific case here; every name reaches default.
        switch (Name)
        {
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
    }

    public override void BgAction(int num)
    {
        base.BgAction(num);
    }

    protected override void BattleEvent()
    {
        base.BattleEvent();
    }
    #endregion
}
