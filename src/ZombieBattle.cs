/*
 * Runs the zombie encounter on screen and keeps the hit counts for three battle modes. ZombieShow
 * fades the zombie in and sets how many item hits mode 1 needs. BattleMode01 counts hits against
 * that limit, and BattleMode02 counts hits on the three targets that SetBattleMode02 scatters.
 * Both return "clear" and reset their counters once finished, or an empty string otherwise.
 * BattleMode03 plays a timed lunge with tweens and then restores the resting scale and position.
 * Every hit triggers PreZombieDamage, which shares the is_finished flag so that only one damage
 * flash runs at a time.
 */
using UnityEngine;
using System.Collections;

public class ZombieBattle : MonoBehaviour
{

    public GameObject zombie;
    public GameObject zombie_main;
    public GameObject zombie_sub;
    public GameObject damage_effect;

    public GameObject mode01;
    public GameObject[] target_obj;
    public GameObject mode02;
    public TweenAlpha red_flash;
    public Swipe swipe_area;
    public TweenPosition quake;
    public GameObject[] swipemark;
    public GameObject swipe_text;
    public GameObject mode03;

    //battle_mode01 アイテムぶっかけ　ゾンビHP
    public int mode01_cnt { get; set; }

    public int mode01_limit { get; set; }

    //battle_mode02 ターゲット撃ち　ターゲットの破壊数を進行度合いとする
    public int mode02_cnt { get; set; }

    /// <summary>
    /// Starts true so the first hit can play a flash; it is false during the 0.5 s of each
    /// ZombieDamage run.
    /// </summary>
    private bool is_finished = true;

    //ゾンビ登場　フェードイン
    public IEnumerator ZombieShow(int num)
    {
        SpriteController sprt = zombie_main.GetComponent<SpriteController>();
        SpriteController _sprt = zombie_sub.GetComponent<SpriteController>();
        TweenAlpha tween = zombie_main.GetComponent<TweenAlpha>();
        // This resting position matches the one BattleMode03 restores at its end.
        zombie_main.transform.localPosition = new Vector3(0.0f, -0.55f, -2.01f);

        // Zombie 8 starts at 0.8 scale, the same scale BattleMode03 begins its squash from.
        if (num == 8)
        {
            zombie_main.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
        }
        else
        {
            zombie_main.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }

        AudioController.Play("zombie");
        zombie.SetActive(true);

        sprt.ChangeNum(num);
        _sprt.ChangeNum(num);
        tween.PlayForward();
        // A number outside 0 to 10 keeps the previous limit. After a mode 1 clear that limit is 0.
        switch (num)
        {
            case 0:
                mode01_limit = 30;
                break;
            case 1:
                mode01_limit = 30;
                break;
            case 2:
                mode01_limit = 15;
                break;
            case 3:
                mode01_limit = 20;
                break;
            case 4:
                mode01_limit = 20;
                break;
            case 5:
                mode01_limit = 20;
                break;
            case 6:
                mode01_limit = 50;
                break;
            case 7:
                mode01_limit = 20;
                break;
            case 8:
                mode01_limit = 999;
                break;
            case 9:
                mode01_limit = 999;
                break;
            case 10:
                mode01_limit = 999;
                break;
        }

        // A caller that yields here waits for the one-second fade-in.
        yield return new WaitForSeconds(1.0f);
    }

    //ゾンビ消失　フェードアウト
    public IEnumerator ZombieHide()
    {
        TweenAlpha tween = zombie_main.GetComponent<TweenAlpha>();
        tween.PlayReverse();
        yield return new WaitForSeconds(1.0f);
        // The object is deactivated only after the one-second reverse fade.
        zombie.SetActive(false);
    }

    //アイテムで攻撃
    public string BattleMode01()
    {
        mode01_cnt++;
        PreZombieDamage();
        // Limits are checked after the increment. With a limit of 15, the 15th call returns
        // "clear". While the limit is 0 after a reset, the next call clears at once, because 1 >=
        // 0.
        if (mode01_cnt >= mode01_limit)
        {
            mode01.SetActive(false);
            mode01_cnt = 0;
            mode01_limit = 0;
            return "clear";
        }
        return (string.Empty);
    }

    //ターゲット撃ち
    public string BattleMode02()
    {
        mode02_cnt++;
        PreZombieDamage();
        // The count of 3 matches the three targets that SetBattleMode02 activates.
        if (mode02_cnt == 3)
        {
            mode02.SetActive(false);
            mode02_cnt = 0;
            return "clear";
        }
        return (string.Empty);
    }

    //ターゲット生成
    public void SetBattleMode02()
    {
        // target_obj needs at least three entries. Only x and y are randomised; each target keeps
        // its own z.
        for (int i = 0; i < 3; i++)
        {
            float x_pos = Random.Range(-1.94f, 1.94f);
            float y_pos = Random.Range(-1.6f, 1.6f);
            float z_pos = target_obj[i].transform.localPosition.z;
            target_obj[i].transform.localPosition = new Vector3(x_pos, y_pos, z_pos);
            target_obj[i].SetActive(true);
        }
    }

    /// <summary>
    /// The lunge has three phases. With a time of 2.0, the sprite squashes over 0 to 0.4 s, then
    /// switches to frame 9 and grows to 2.5 scale over 1.4 s while moving over 1.6 s. At 1.8 s the
    /// red flash starts, and at 1.85 s frame 10 and the quake follow. A time of 0.6 or less makes
    /// the grow duration zero or negative.
    /// </summary>
    public IEnumerator BattleMode03(float time)
    {
        Vector3 from_01 = new Vector3(0.8f, 0.8f, 1.0f);
        Vector3 to_01 = new Vector3(0.8f, 0.7f, 1.0f);
        float time_01 = 0.4f;

        Vector3 from_02 = new Vector3(0.8f, 0.8f, 1.0f);
        Vector3 to_02 = new Vector3(2.5f, 2.5f, 1.0f);
        float time_02 = time - 0.6f;

        Vector3 scale_03 = new Vector3(1.0f, 1.0f, 1.0f);
        Vector3 pos_04 = new Vector3(0.0f, -0.55f, -2.01f);

        // The same TweenScale is reused for both phases, so from, to and duration are rewritten
        // and ResetToBeginning is called before every PlayForward.
        zombie_main.GetComponent<TweenScale>().from = from_01;
        zombie_main.GetComponent<TweenScale>().to = to_01;
        zombie_main.GetComponent<TweenScale>().duration = time_01;

        zombie_sub.GetComponent<TweenScale>().from = from_01;
        zombie_sub.GetComponent<TweenScale>().to = to_01;
        zombie_sub.GetComponent<TweenScale>().duration = time_01;

        zombie_main.GetComponent<TweenScale>().ResetToBeginning();
        zombie_sub.GetComponent<TweenScale>().ResetToBeginning();
        zombie_main.GetComponent<TweenScale>().PlayForward();
        zombie_sub.GetComponent<TweenScale>().PlayForward();

        yield return new WaitForSeconds(0.4f);

        zombie_main.GetComponent<SpriteController>().ChangeNum(9);
        zombie_sub.GetComponent<SpriteController>().ChangeNum(9);

        // Only the duration is set here; the start and end points of the position tween come from
        // the component itself.
        zombie_main.GetComponent<TweenPosition>().duration = time - 0.4f;
        zombie_sub.GetComponent<TweenPosition>().duration = time - 0.4f;
        zombie_main.GetComponent<TweenPosition>().ResetToBeginning();
        zombie_sub.GetComponent<TweenPosition>().ResetToBeginning();
        zombie_main.GetComponent<TweenPosition>().PlayForward();
        zombie_sub.GetComponent<TweenPosition>().PlayForward();

        zombie_main.GetComponent<TweenScale>().from = from_02;
        zombie_main.GetComponent<TweenScale>().to = to_02;
        zombie_main.GetComponent<TweenScale>().duration = time_02;

        zombie_sub.GetComponent<TweenScale>().from = from_02;
        zombie_sub.GetComponent<TweenScale>().to = to_02;
        zombie_sub.GetComponent<TweenScale>().duration = time_02;

        zombie_main.GetComponent<TweenScale>().ResetToBeginning();
        zombie_sub.GetComponent<TweenScale>().ResetToBeginning();
        zombie_main.GetComponent<TweenScale>().PlayForward();
        zombie_sub.GetComponent<TweenScale>().PlayForward();

        yield return new WaitForSeconds(time - 0.6f);

        red_flash.PlayForward();
        yield return new WaitForSeconds(0.05f);
        zombie_main.GetComponent<SpriteController>().ChangeNum(10);
        zombie_sub.GetComponent<SpriteController>().ChangeNum(10);

        quake.ResetToBeginning();
        quake.PlayForward();

        // Stops the position tween, still running for 0.15s, then restores the 1.0 scale and the
        // resting position that ZombieShow uses.
        BattleMode03Stop();
        zombie_main.transform.localScale = scale_03;
        zombie_sub.transform.localScale = scale_03;

        zombie_main.transform.localPosition = pos_04;
        zombie_sub.transform.localPosition = pos_04; 
    }

    public void BattleMode03Stop()
    {
        // Disabling the NGUI tweens halts them at their current values, which is why the caller
        // then sets the scale and position directly.
        zombie_main.GetComponent<TweenScale>().enabled = false;
        zombie_sub.GetComponent<TweenScale>().enabled = false;
        zombie_main.GetComponent<TweenPosition>().enabled = false;
        zombie_sub.GetComponent<TweenPosition>().enabled = false;
    }

    public void PreZombieDamage()
    {
        // A hit that arrives while a flash is running is still counted by the battle modes, but it
        // does not restart the flash.
        if (is_finished)
        {
            is_finished = false;
            StartCoroutine(ZombieDamage());
        }
    }

    //ゾンビダメージ　アイテムで攻撃した時
    IEnumerator ZombieDamage()
    {
        TweenAlpha _sub = zombie_sub.GetComponent<TweenAlpha>();
        _sub.ResetToBeginning();
        _sub.PlayForward();

        yield return new WaitForSeconds(0.5f);
        is_finished = true;
    }

    //プレイヤーダメージ　ゾンビが攻撃した時
    public void DamageEffect(bool tgl,float time)
    {
        TweenAlpha tw = damage_effect.GetComponent<TweenAlpha>();

        // The same duration applies in both directions: true plays the fade forward and false
        // plays it in reverse.
        tw.duration = time;

        if (tgl)
        {
            tw.PlayForward();
        }
        else
        {
            tw.PlayReverse();
        }

    }

}
