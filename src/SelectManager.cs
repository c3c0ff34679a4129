/*
 * Drives the stage select screen. Start reveals one stage box per saved StageNo key and
 * colour-tweens select_obj, whose colour FixedUpdate copies onto every sprite in tween_groups.
 * Boxes and page buttons carry their number in their object names, which PreSelect, PageNext and
 * PageBack parse. Selecting a stage fades out and loads a two-digit stage scene, while paging
 * cross-fades the panels and swaps which colliders accept taps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SelectManager : MonoBehaviour
{
    [SerializeField]
    UI2DSprite select_obj;

    [SerializeField]
    GameObject[] stage_box;

    [SerializeField]
    GameObject title_text;

    [SerializeField]
    GameObject[] page;

    [SerializeField]
    GameObject[] page_bg;

    [SerializeField]
    GameObject[] btn_next;

    [SerializeField]
    GameObject[] btn_back;

    [SerializeField]
    UI_Fade fade;

    /// <summary>
    /// Filled in the editor by Group_Set; every sprite here follows select_obj's colour.
    /// </summary>
    [SerializeField]
    List<UIBasicSprite> tween_groups;

    /// <summary>
    /// Set by MouseOver and cleared at the end of each PreSelect, so it cancels only the one
    /// selection that follows it.
    /// </summary>
    bool mouse_over_flg;

    // Use this for initialization
    void Start()
    {
        AudioController.PlayMusic("heartbeat");

        select_obj.gameObject.GetComponent<TweenColor>().PlayForward();

        // The first box is always open, and box i+1 opens when key StageNo(i+1) exists. For
        // example, key StageNo5 shows stage_box[5], the sixth box; StageNo24 has no box to show.
        stage_box[0].SetActive(true);

        for (int i = 0; i < 24; i++)
        {
            if (PlayerPrefs.HasKey("StageNo" + (i + 1)))
            {
                if (i < 23)
                {
                    stage_box[i + 1].SetActive(true);
                }
            }
        }
        if (AdManager.IsAd)
        {
            AdManager.Instance.FullScreenAdShow();
        }
    }

    private void FixedUpdate()
    {
        for (int i = 0; i < tween_groups.Count; i++)
        {
            // Only RGB is copied; the three-argument Color sets alpha to 1.
            tween_groups[i].color = new Color(select_obj.color.r, select_obj.color.g, select_obj.color.b);
        }
    }

    public void PreSelect(GameObject obj)
    {
        int stage_num;
        // A box named StageBox_12 yields 12; a name that does not parse leaves stage_num at 0.
        System.Int32.TryParse(obj.name.Replace("StageBox_", string.Empty), out stage_num);

        if (!mouse_over_flg)
        {
            StartCoroutine("StageSelect", stage_num);
            AudioController.Play("select_stage");
            AudioController.StopMusic(1.0f);
        }

        mouse_over_flg = false;
    }

    IEnumerator StageSelect(int stage_num)
    {
        // Builds a two-digit scene name: 7 loads Stage07 and 12 loads Stage12; any digits above
        // the tens are dropped.
        int ten = (stage_num / 10) % 10;
        int one = (stage_num / 1) % 10;

        // The scene loads only after the 1.5 second fade finishes.
        yield return StartCoroutine(fade.UIFadeOut(1.5f, null, string.Empty));

        SceneManager.LoadScene("Stage" + ten + one);
    }

    public void PageNext(GameObject obj)
    {
        int page_num;
        System.Int32.TryParse(obj.name.Replace("Page_Next_", string.Empty), out page_num);

        // Page_Next_n sits on page n and opens page n+1; for example, Page_Next_1 gives
        // PageChange(1, 2).
        StartCoroutine(PageChange(page_num,page_num + 1));
        AudioController.Play("select_stage");
    }

    public void PageBack(GameObject obj)
    {
        int page_num;
        System.Int32.TryParse(obj.name.Replace("Page_Back_", string.Empty), out page_num);

        // Page_Back_n sits on page n+1 and returns to page n; for example, Page_Back_0 gives
        // PageChange(1, 0).
        StartCoroutine(PageChange(page_num + 1, page_num));
        AudioController.Play("select_stage");
    }

    IEnumerator PageChange(int close,int show)
    {
        Debug.Log(close);
        Debug.Log(show);
        // Pages hold boxes 0-7, 8-15 and 16-24, so stage_box needs at least 25 entries. Page 0 has
        // only a next button and page 2 only a back button. The closing page's colliders are
        // switched off before the fade starts.
        if(close == 0)
        {
            for (int i = 0; i < 8; i++)
            {
                stage_box[i].GetComponent<Collider2D>().enabled = false;
            }
            btn_next[0].GetComponent<Collider2D>().enabled = false;
        }
        else if (close == 1)
        {
            for (int i = 8; i < 16; i++)
            {
                stage_box[i].GetComponent<Collider2D>().enabled = false;
            }
            btn_next[1].GetComponent<Collider2D>().enabled = false;
            btn_back[0].GetComponent<Collider2D>().enabled = false;
        }
        else if (close == 2)
        {
            for (int i = 16; i < 25; i++)
            {
                stage_box[i].GetComponent<Collider2D>().enabled = false;
            }

            btn_back[1].GetComponent<Collider2D>().enabled = false;
        }
        
        page[show].GetComponent<TweenAlpha>().PlayForward();
        page[close].GetComponent<TweenAlpha>().PlayReverse();
        // Colliders on the new page turn on only after the one-second cross-fade.
        yield return new WaitForSeconds(1);
        if (show == 0)
        {
            for (int i = 0; i < 8; i++)
            {
                stage_box[i].GetComponent<Collider2D>().enabled = true;
            }
            btn_next[0].GetComponent<Collider2D>().enabled = true;
        }
        else if (show == 1)
        {
            for (int i = 8; i < 16; i++)
            {
                stage_box[i].GetComponent<Collider2D>().enabled = true;
            }
            btn_next[1].GetComponent<Collider2D>().enabled = true;
            btn_back[0].GetComponent<Collider2D>().enabled = true;
        }
        else if (show == 2)
        {
            for (int i = 16; i < 25; i++)
            {
                stage_box[i].GetComponent<Collider2D>().enabled = true;
            }

            btn_back[1].GetComponent<Collider2D>().enabled = true;
        }
    }

    public void PreHome()
    {
        StartCoroutine(GoHome());
        AudioController.Play("select_stage");
        AudioController.StopMusic(1.0f);
    }

    IEnumerator GoHome()
    {
        yield return StartCoroutine(fade.UIFadeOut(1.5f, null, string.Empty));

        SceneManager.LoadScene("Title");
    }

    public void MouseOver()
    {
        mouse_over_flg = true;
    }

    /// <summary>
    /// Editor helper run from the context menu. It appends without clearing, so each run adds the
    /// same sprites again, and every stage box must have Stage_Num10 and Stage_Num01 children.
    /// </summary>
    [ContextMenu("Group_Set")]
    public void Group_Set()
    {
        tween_groups.Add(title_text.GetComponent<UIBasicSprite>());

        tween_groups.Add(btn_next[0].GetComponent<UIBasicSprite>());
        tween_groups.Add(btn_next[1].GetComponent<UIBasicSprite>());
        tween_groups.Add(btn_back[0].GetComponent<UIBasicSprite>());
        tween_groups.Add(btn_back[1].GetComponent<UIBasicSprite>());
        tween_groups.Add(page_bg[0].GetComponent<UIBasicSprite>());
        tween_groups.Add(page_bg[1].GetComponent<UIBasicSprite>());
        tween_groups.Add(page_bg[2].GetComponent<UIBasicSprite>());
        for (int i = 0; i < stage_box.Length;i++)
        {
            tween_groups.Add(stage_box[i].transform.Find("Stage_Num10").gameObject.GetComponent<UIBasicSprite>());
            tween_groups.Add(stage_box[i].transform.Find("Stage_Num01").gameObject.GetComponent<UIBasicSprite>());
        }

    }
}
