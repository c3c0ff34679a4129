using UnityEngine;
using System;
using System.Collections;

[RequireComponent(typeof(WebViewObject))]
public class HintWebView : MonoBehaviour {

	[SerializeField] GameObject frame = null;
	public static bool IsView { get; private set; }
	[SerializeField] bool isanswer = true;
	public Func<IEnumerator> show_delegate;
	public Func<IEnumerator> hide_delegate;

	WebViewObject webviewobj = null;
	bool isinit = false;
	int top = 0;

	public bool IsVisibility
	{
		get
		{
			return IsView;
		}
		set
		{
			IsView = value;
			if (webviewobj != null) {
				webviewobj.SetVisibility(value);
			} else {
				IsView = false;
				Debug.LogWarning("HintWebView---->WebViewObject Err!!");
			}
			if (frame != null) {
				frame.SetActive( HintWebView.IsView );
			}
		}
	}

	void Awake() {
		webviewobj = this.gameObject.GetComponent<WebViewObject>();
		if (webviewobj != null) {
			webviewobj.Init(
				(msg) => {
					Debug.Log(string.Format("CallFromJS[{0}]", msg));
				});
		}
		if (frame != null) {
			frame.SetActive (false);
		}
	}
	void Start() {
		var cam = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();
		var pos = cam.WorldToScreenPoint(this.transform.position);
		top = Mathf.CeilToInt(Screen.height - pos.y);
	}

	public void Init( int id ) {

		if (webviewobj != null && !isinit) {
			try {
				string url = PublicMethod.StringBuild(ServerExamination.BaseURL, "/hint.php","?os=","android", "&stage=", id, "&adenable=", AdManager.IsAd ? "adon" : "adoff", "&answer=", isanswer ? "on" : "off" );
				webviewobj.LoadURLWithData(url);
				Debug.Log( url );
				try {
					isinit = true;
#if UNITY_EDITOR
				webviewobj.SetMargins(0, top, 0, 0);
#else
					webviewobj.SetMargins(0, 100, 0, 0);
#endif
				}
				catch(Exception e) {
					string messe = PublicMethod.StringBuild("HintWebView---->Init SetMargins Err!!\n", e.Message );
					Debug.LogWarning( messe );
				}
			}
			catch(Exception e) {
				string messe = PublicMethod.StringBuild("HintWebView---->Init LoadURLWithData Err!!\n", e.Message );
				Debug.LogWarning( messe );
			}
		}
	}

	public void Show() {
		IsVisibility = true;
		Singleton<AdManager>.Instance.RectangleHide("レクタングル");
		if (show_delegate != null) {
			StartCoroutine (IShowEventStart ());
		}
	}
	IEnumerator IShowEventStart() {
		yield return StartCoroutine (show_delegate ());
	}

	public void Hide() {
		Singleton<AdManager>.Instance.RectangleShow("レクタングル");
		StartCoroutine (IHideEventStart ());
	}

	IEnumerator IHideEventStart () {
		if (hide_delegate != null) {
			yield return StartCoroutine( hide_delegate() );
		}
		IsVisibility = false;
	}
}
