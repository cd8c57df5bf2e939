// Stand-in for UniWebView's web view component: keeps the url, insets and visibility and draws no page; loads complete on the next frame, and the host hands it the page's uniwebview:// messages and the back button.
using System.Collections;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
	public delegate void EvalJavaScriptFinishedDelegate(UniWebView webView, string result);
	public delegate bool WebViewShouldCloseDelegate(UniWebView webView);

	public event LoadCompleteDelegate OnLoadComplete;
	public event ReceivedMessageDelegate OnReceivedMessage;
	public event EvalJavaScriptFinishedDelegate OnEvalJavaScriptFinished;
	public event WebViewShouldCloseDelegate OnWebViewShouldClose;

	public string url;
	public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);
	public bool zoomEnable;
	public bool bouncesEnable;

	string loadedUrl = string.Empty;

	public string currentUrl
	{
		get { return loadedUrl; }
	}

	// Whether the page is on screen (for the host's screen).
	public bool visible { get; private set; }

	public void Load()
	{
		Debug.Log("UniWebView.Load: " + url);
		StartCoroutine(coLoad(url));
	}

	IEnumerator coLoad(string requested)
	{
		yield return null;
		bool success = !string.IsNullOrEmpty(requested);
		if (success)
			loadedUrl = requested;
		if (OnLoadComplete != null)
			OnLoadComplete(this, success, success ? null : "no url to load");
	}

	public void Show()
	{
		visible = true;
		Debug.Log("UniWebView.Show: " + loadedUrl);
	}

	public void Hide()
	{
		visible = false;
		Debug.Log("UniWebView.Hide");
	}

	public void EvaluatingJavaScript(string javaScript)
	{
		Debug.Log("UniWebView.EvaluatingJavaScript: " + javaScript);
		StartCoroutine(coEvaluate());
	}

	IEnumerator coEvaluate()
	{
		yield return null;
		if (OnEvalJavaScriptFinished != null)
			OnEvalJavaScriptFinished(this, string.Empty);
	}

	// The host calls this when the page navigates to a uniwebview:// url, e.g. "uniwebview://close" or "uniwebview://player_event?action=open&url=...".
	public void ReceiveMessage(string rawMessage)
	{
		UniWebViewMessage message = new UniWebViewMessage(rawMessage);
		Debug.Log("UniWebView message: " + rawMessage);
		if (OnReceivedMessage != null)
			OnReceivedMessage(this, message);
	}

	// The host calls this for the device's back button: when the game agrees, the view closes and its component goes.
	public bool PressBack()
	{
		bool close = true;
		if (OnWebViewShouldClose != null)
			close = OnWebViewShouldClose(this);
		if (close)
		{
			visible = false;
			Destroy(this);
		}
		return close;
	}
}
