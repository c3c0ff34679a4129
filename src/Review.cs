/*
 * Opens the store review page, a prefilled bug-report mail or a more-apps page from menu buttons.
 * Each entry point first sets AdManager.IsExclusion when ads are on, then ReviewAction opens the
 * target chosen by its menu string.
 */
using UnityEngine;

public class Review : MonoBehaviour
{
	public string	email = "None";
    public string	subject;
    private string	StorURL;
    private string	AsobiURL;
	private int		ReviewDispNum = 0;
    

    void Start()
    {
		ReviewDispNum = PlayerPrefs.GetInt( "reviewdisp", 0 );
		// A review URL saved in PlayerPrefs replaces the default.
		StorURL = PlayerPrefs.GetString( "reviewurl", "http://store.example/review" );
		
        email = "support@game.example";
        subject = "感染都市：不具合報告";
        // EscapeURL encodes spaces as "+", which a mailto subject would show literally, so they
        // become %20.
        subject = WWW.EscapeURL(subject).Replace("+", "%20");
        subject += "ver104";

        AsobiURL = "http://apps.example/more";
    }

    public void PreReview()
    {
		if (AdManager.IsAd) {
			AdManager.IsExclusion = true;
		}
        AudioController.Play("btn_menu");
		ReviewAction("Review");
    }
	
	public void PreReport()
    {
        if (AdManager.IsAd) {
			AdManager.IsExclusion = true;
		}
        AudioController.Play("btn_menu");
		ReviewAction("Report");
    }

    public void PreAsobi()
    {
        if (AdManager.IsAd) {
			AdManager.IsExclusion = true;
		}
		ReviewAction("Asobi");
    }

	
	private void ReviewAction( string menu )
	{
		switch( menu )
		{
			case "Review":
				// Both branches open the same URL; only the first review also stores ReviewFin =
				// 1.
				if (PlayerPrefs.GetInt("ReviewFin") != 1)
				{
					PlayerPrefs.SetInt("ReviewFin", 1);
					Application.OpenURL(StorURL);
				}
				else if (PlayerPrefs.GetInt("ReviewFin") == 1)
				{
					Application.OpenURL(StorURL);
				}
				break;
				
			case "Report":
				Application.OpenURL("mailto:" + email + "?subject=" + subject);
				break;
				
			case "Asobi":
				Application.OpenURL(AsobiURL);
				break;
		}
	}
}
