/*
 * Button handlers, each of which plays a sound effect and then hands off to the GameManager set in
 * the inspector. The screen buttons move the view and then pass the new screen number to BgAction.
 * Each scene button stops the music with a one-second fade, hides the rectangle ad when ads are
 * on, and starts SceneMove as a coroutine on this behaviour. GoClear and the continue buttons hold
 * the only branching state.
 */
using UnityEngine;
using ActTransmission;

public class BtnManager : MonoBehaviour {
   
    [SerializeField]
    private GameManager _game;

    /// <summary>
    /// Set by the first GoClear call and never reset in this class, so ShowJoint can start only
    /// once per instance.
    /// </summary>
    private bool clear_on = false;


	public void PreLeftMove()
	{
        AudioController.Play("btn_move");
		_game.ScreenMove ("left");
		// The state is read after ScreenMove, so BgAction gets the number of the screen just moved
		// to.
		int now_num = _game.ScreenGetState ("now");
		_game.BgAction (now_num);
	}
	public void PreRightMove()
	{
        AudioController.Play("btn_move");
		_game.ScreenMove ("right");
		int now_num = _game.ScreenGetState ("now");
		_game.BgAction (now_num);
	}

    public void PreCenterMove()
    {
        int now_num = _game.ScreenGetState("now");
        Debug.Log(now_num);

        // On screen 9 or 10, the center button starts HospitalFloorMove("f1") with the elevator
        // sound instead of calling ScreenMove.
        if (now_num == 9 || now_num == 10)
        {
            AudioController.Play("elevator");
            StartCoroutine( _game.HospitalFloorMove("f1"));
        }
        else
        {
            AudioController.Play("btn_move");
            _game.ScreenMove("center");
        }

        // StartCoroutine runs a coroutine only up to its first yield before returning, so for
        // screens 9 and 10 this read happens while the floor move may still be in progress.
        now_num = _game.ScreenGetState("now");
        _game.BgAction(now_num);
    }

    public void PreTapBtn()
    {
        AudioController.Play("btn_tap");
        // SerifuChange runs first, and SetTextAction then returns the state string that TextAction
        // uses.
        _game.SerifuChange();
        string text_state = _game.serifu.SetTextAction();
        _game.TextAction(text_state);
    }

	public void PreBackBtn()
	{
        AudioController.Play("btn_close");
		_game.UpscreenBack ();
        _game.BackBtnAction();
	}

	public void PreMenuOpen()
	{
        AudioController.Play("menu_open");
		_game.MenuShow ();
	}
	public void PreMenuClose()
	{
        AudioController.Play("menu_close");
		_game.MenuHide ();
	}

	public void PreItemMenuToggle()
	{
        AudioController.Play("item_menu");
        _game.ItemMenuToggle();
	}

    public void PreTrophyOn()
    {
        AudioController.Play("menu_open");
        _game.TrophyOn();
    }

    public void PreTrophyOff()
    {
        AudioController.Play("menu_close");
        _game.TrophyOff();
    }

    //アイテムタップ
	public void ItemPush(GameObject obj)
	{
		int _num;
		// The item number comes from the object name with "Use_Item" removed and is passed one
		// higher. For example, "Use_Item2" gives 2, which is passed as 3. If parsing fails,
		// TryParse leaves 0, so 1 is passed.
		int.TryParse(obj.name.Replace("Use_Item", string.Empty), out _num);
		_game.ItemSelect (obj, _num + 1);
	}

	public void PreHintOpen()
	{
        AudioController.Play("menu_open");
        // Both banners stay hidden while the hint panel is open and are shown again by
        // PreHintClose.
        AdManager.Instance.BannerHide("上段バナー");
        AdManager.Instance.BannerHide("下段バナー");
		_game.HintShow ();
	}

	public void PreHintClose()
	{
        AudioController.Play("menu_close");
        AdManager.Instance.BannerShow("上段バナー");
        AdManager.Instance.BannerShow("下段バナー");
		_game.HintHide ();
	}

	public void PreHint_01()
	{
        AudioController.Play("menu_open");
		StartCoroutine (_game.HintView ("Hint_01"));
	}

	public void PreHint_02()
	{
        AudioController.Play("menu_open");
		StartCoroutine (_game.HintView ("Hint_02"));
	}

	public void PreAnswer()
	{
        AudioController.Play("menu_open");
        // The answer button uses the same HintView path as the hints, under the key "Hint_03".
        StartCoroutine (_game.HintView ("Hint_03"));
	}

	public void GoHome()
	{
        AudioController.Play("btn_imp");
        AudioController.StopMusic(1.0f);
        // The rectangle ad is hidden only when AdManager.IsAd is true; the same check appears in
        // every scene button.
        if (AdManager.IsAd)
        {
            AdManager.Instance.RectangleHide("レクタングル");
        }
		StartCoroutine (_game.SceneMove ("title"));
	}

	public void GoSelect()
	{
        AudioController.Play("btn_imp");
        AudioController.StopMusic(1.0f);

        if (AdManager.IsAd)
        {
            AdManager.Instance.RectangleHide("レクタングル");
        }

        StartCoroutine (_game.SceneMove ("select"));
	}

	public void GoNext()
	{
        AudioController.Play("btn_imp");
        AudioController.StopMusic(1.0f);

        if (AdManager.IsAd)
        {
            AdManager.Instance.RectangleHide("レクタングル");
        }

        StartCoroutine (_game.SceneMove ("next"));
	}

	public void GoRetry()
	{
        AudioController.Play("btn_imp");
        AudioController.StopMusic(1.0f);

        if (AdManager.IsAd)
        {
            AdManager.Instance.RectangleHide("レクタングル");
        }

        StartCoroutine (_game.SceneMove ("retry"));
	}

	public void GoClear()
	{
        AudioController.Play("btn_imp");

        // Repeated taps still play the tap sound, but only the first one stops the music and
        // starts ShowJoint.
        if (!clear_on)
        {
            AudioController.StopMusic(1.0f);
            StartCoroutine(_game.ShowJoint());
            clear_on = true;
        }
	}

    public void GoContinueYes()
    {
        // continue_tgl decides which button confirms. When it is true, Yes retries and No calls
        // ContinueSelect. When it is false, No goes home and Yes calls ContinueSelect.
        if (_game.continue_tgl)
        {
            GoRetry();
        }
        else
        {
            _game.ContinueSelect();
        }

        return;
    }

    public void GoContinueNo()
    {
        if (!_game.continue_tgl)
        {
            GoHome();
        }
        else
        {
            _game.ContinueSelect();
        }

        return;
    }

    //nend広告　もっと見る
    public void AdMoreApp()
    {
        AdManager.Instance.NendInterstitialShow();
    }

}
