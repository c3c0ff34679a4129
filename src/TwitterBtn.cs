/*
 * Posts the saved MyScore to a server, waits for the reply, and opens a tweet-intent page in the
 * browser with the reply text as the tweet.
 */
using UnityEngine;
using System.Collections;

public class TwitterBtn : MonoBehaviour {

    // Use this for initialization
    void start()
    {

    }

    void SendTwitterBtn()
    {
        StartCoroutine(sendTwitter());
    }


    public IEnumerator sendTwitter()
    {
        string getMessageUrl = "http://app.example/prison/twitter/str_a.php";
        WWWForm form = new WWWForm();

        form.AddField("com", 0);
        form.AddField("point", PlayerPrefs.GetInt("MyScore"));
        WWW www = new WWW(getMessageUrl, form);

        yield return www;
        Debug.Log(www.text);

		string url = "";
		
		{
		    string format = "https://twitter.com/intent/tweet?&text={0}";
		    // EscapeURL encodes the reply so it fits in the text query parameter.
		    url = string.Format(format, WWW.EscapeURL(www.text));
		    Application.OpenURL(url);
		}
    }
}
