/*
 * Plays the bad ending using the GameManager base's fade, screen and SceneMove. After a delay and
 * fade-in, it shows ending_text one entry per Event_Ending call. It then runs a timed reveal of
 * the result panel and a continue prompt. In the prompt, pressing the unhighlighted button only
 * moves the highlight, while pressing the highlighted one fades the music and leaves the scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class BadEnding : GameManager
{
    public GameObject ending_textbase;
    public TweenAlpha ending_base01;
    public GameObject ending_label_01;
    public TweenAlpha ending_label_02;
    private UILabel _label;

    public GameObject result_obj;
    public GameObject result_review;
    public GameObject result_syringe;
    public GameObject result_basetop;
    public GameObject result_basebottom;
    public GameObject result_continue;

    public GameObject bad_btn_yes;
    public GameObject bad_btn_no;


    [TextArea(5, 5)]
    public string[] ending_text;
    /// <summary>
    /// Index of the next ending_text entry to show, one past the line currently on screen.
    /// </summary>
    int text_cnt = 0;

    /// <summary>
    /// True while Yes is the highlighted choice; the highlighted button carries the sprite ending
    /// in _02.
    /// </summary>
    bool badcontinue_tgl = true;
    /// <summary>オーバーライド対象のため単体処理可能</summary>

    protected override IEnumerator Start()
    {
        _label = ending_label_01.GetComponent<UILabel>();

        yield return new WaitForSeconds(2.0f);
        AudioController.PlayMusic("opening");
        yield return StartCoroutine(fade.UIFadeIn(1.5f));

        fade.UIFadeOff();
        screen.blocker.SetActive(false);
        ending_textbase.SetActive(true);

        Event_Ending();
    }

    public void Event_Ending()
    {
        
        AudioController.Play("btn_tap");

        // Once entries 0 to 5 have been shown, text_cnt is 6: the text base's collider is turned
        // off so it stops receiving clicks, and the result animation starts, while the label below
        // is still set.
        if (text_cnt == 6)
        {
            ending_textbase.GetComponent<Collider2D>().enabled = false;
            StartCoroutine(BadAnimation());
        }

        _label.text = ending_text[text_cnt];
        text_cnt++;
        
    }

    IEnumerator BadAnimation()
    {
        ending_label_01.SetActive(false);
        ending_base01.PlayForward();

        // The reveal takes 16 seconds: 8 before the second label fades in, 4 while it stays, 2
        // after it fades out for the panel top, then 2 more for the bottom and continue button.
        yield return new WaitForSeconds(8.0f);
        ending_label_02.PlayForward();

        yield return new WaitForSeconds(4.0f);
        ending_label_02.PlayReverse();

		yield return new WaitForSeconds(2.0f);
		result_obj.SetActive (true);
		result_basetop.SetActive (true);
		result_syringe.SetActive (true);

        yield return new WaitForSeconds(2.0f);
        result_basebottom.SetActive(true);
        result_continue.SetActive(true);
	}


	public void Review_Close()
	{
		result_review.SetActive (false);
	}

    public void BadContinueYes()
    {
        if (badcontinue_tgl)
        {
            AudioController.Play("btn_imp");
            AudioController.StopMusic(2);
            StartCoroutine(SceneMove("st24"));
        }
        else
        {
            BadContinueSelect();
        }
    }
    
    public void BadContinueNo()
    {
        if (!badcontinue_tgl)
        {
            AudioController.Play("btn_imp");
            AudioController.StopMusic(2);
            StartCoroutine(SceneMove("title"));
        }
        else
        {
            BadContinueSelect();
        }
    }

    public void BadContinueSelect()
    {
        // Flips the highlight: switching to Yes gives Yes _02 and No _01, and switching to No
        // gives the reverse.
        AudioController.Play("item_menu");

        if (!badcontinue_tgl)
        {
            bad_btn_yes.GetComponent<UISprite>().spriteName = "over_text_yes_02";
            bad_btn_no.GetComponent<UISprite>().spriteName = "over_text_no_01";
            badcontinue_tgl = true;
            
        }
        else
        {
            bad_btn_yes.GetComponent<UISprite>().spriteName = "over_text_yes_01";
            bad_btn_no.GetComponent<UISprite>().spriteName = "over_text_no_02";
            badcontinue_tgl = false;
        }
    }

}
