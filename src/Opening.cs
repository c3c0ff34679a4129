/*
 * Shows the opening story one ending_text entry per Event_Opening call, after a 2 second delay,
 * opening music and a 1.5 second fade-in, then moves to the first stage.
 */
using UnityEngine;
using System.Collections;

public class Opening : GameManager
{
    public GameObject opening_textbase;
    public GameObject opening_label_01;
    private UILabel _label;

    [TextArea(5,5)]
    public string[] ending_text;
    int text_cnt = 0;
    
    /// <summary>オーバーライド対象のため単体処理可能</summary>

    protected override IEnumerator Start()
    {
        _label = opening_label_01.GetComponent<UILabel>();

        yield return new WaitForSeconds(2.0f);
        AudioController.PlayMusic("opening");
        yield return StartCoroutine(fade.UIFadeIn(1.5f));

        fade.UIFadeOff();
        screen.blocker.SetActive(false);
        opening_textbase.SetActive(true);

        Event_Opening();
    }
        
    public void Event_Opening()
    {
        AudioController.Play("btn_tap");

        // Once entries 0 to 9 are shown, the eleventh call fades the music over 2 seconds, hides
        // the label and starts the move to st01.
        if (text_cnt == 10)
        {
            AudioController.StopMusic(2);
            opening_label_01.SetActive(false);
            StartCoroutine(SceneMove("st01"));
        }
        _label.text = ending_text[text_cnt];
        text_cnt++;

    }
}
