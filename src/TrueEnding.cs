/*
 * Plays the true ending. Music starts at once, and after 4 seconds and a 1.5 second fade-in,
 * ending_text is shown one entry per Event_Ending call. A timed result reveal follows the last
 * entry.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class TrueEnding : GameManager
{
    public GameObject ending_base;
    public GameObject ending_label;
    public GameObject ending_logo;
    private UILabel _label;
    public GameObject result_obj;
    public GameObject result_review;
    public GameObject result_soldier;
    public GameObject result_basetop;
    public GameObject result_basebottom;

    

    [TextArea(5, 5)]
    public string[] ending_text;
    int text_cnt = 0;
    /// <summary>オーバーライド対象のため単体処理可能</summary>

    protected override IEnumerator Start()
    {
        
        _label = ending_label.GetComponent<UILabel>();
        AudioController.PlayMusic("true");
        yield return new WaitForSeconds(4.0f);
        yield return StartCoroutine(fade.UIFadeIn(1.5f));

        fade.UIFadeOff();
        screen.blocker.SetActive(false);
        ending_base.SetActive(true);

        Event_Ending();
    }

    public void Event_Ending()
    {

        AudioController.Play("btn_tap");

        // With entries 0 to 14 shown, the sixteenth call fades the music over 4 seconds, starts
        // the reveal and hides the text base, while the label is still updated.
        if (text_cnt == 15)
        {
            AudioController.StopMusic(4);
            StartCoroutine(ResultShow());
            ending_base.SetActive(false);
        }

        _label.text = ending_text[text_cnt];
        text_cnt++;

        
    }

    IEnumerator ResultShow()
    {
        result_obj.SetActive(true);
        ending_logo.SetActive(true);

        // The soldier appears 5 seconds after the logo; one second later come the heartbeat music,
        // the panel bases and the review.
        yield return new WaitForSeconds(5.0f);

        result_soldier.SetActive(true);

        yield return new WaitForSeconds(1.0f);
        AudioController.PlayMusic("heartbeat");
        result_basetop.SetActive(true);
        result_basebottom.SetActive(true);
        result_review.SetActive(true);

        
    }

    public void Review_Close()
    {
        result_review.SetActive(false);
    }

}
