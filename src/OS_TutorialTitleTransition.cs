/*
 * Drives a fading title card. The whole panel fades in or out over a given duration, while a title
 * or body text fades in over half a second, holds, and fades out again. All timing uses NGUI's
 * RealTime.deltaTime rather than scaled time, so the fades keep running while timeScale is 0.
 */
using UnityEngine;
using System.Collections;

public class OS_TutorialTitleTransition : MonoBehaviour {

	public UIPanel pnl;
	public UIPanel captionPnl;

	public UILabel lblTitle;
	public UILabel lblCaption;
	public UILabel lblBody;

	/// <summary>
	/// Sets the starting panel alpha in Awake: 1 when the card will fade out, 0 otherwise.
	/// </summary>
	public bool startFadeOut;

	void Awake() {
		if(startFadeOut) {
			pnl.alpha = 1;
		}
		else {
			pnl.alpha = 0;
		}
	}

	public void clear() {
		lblTitle.text = string.Empty;
		lblCaption.text = string.Empty;
		lblBody.text = string.Empty;
	}

    public IEnumerator setTitle(string title, string caption, float duration) {
		captionPnl.alpha = 0;
		lblTitle.text = title;
		lblCaption.text = caption;
		lblBody.text = string.Empty;
		yield return StartCoroutine(doCaptionAnimation(duration));
    }

	/// <summary>
	/// For the fade in, at t 0.25 InverseLerp(.5, 0, t) gives an alpha of 0.5, reaching 1 as t hits
	/// 0; the fade out mirrors this.
	/// </summary>
	IEnumerator doCaptionAnimation(float duration) {
		// 페이드 인
		float t = .5f;
		while(t > 0) {
			t -= RealTime.deltaTime;
			captionPnl.alpha = Mathf.InverseLerp(.5f, 0, t);
			yield return null;
		}

		// 유지
		t = duration;
		while(t > 0) {
			t -= RealTime.deltaTime;
			yield return null;
		}

		// 페이드 아웃
		t = .5f;
		while(t > 0) {
			t -= RealTime.deltaTime;
			captionPnl.alpha = Mathf.InverseLerp(0, .5f, t);
			yield return null;
		}
	}

    public IEnumerator setBody(string body, float duration) {
		lblBody.gameObject.SetActive(true);
		captionPnl.alpha = 0;
		lblTitle.text = string.Empty;
		lblCaption.text = string.Empty;
		lblBody.text = body;
		yield return StartCoroutine(doCaptionAnimation(duration));
    }

    /// <summary>
    /// Only fadeout cancels the dialog when it ends; with a duration of 0 or less, the loop is
    /// skipped and the dialog is cancelled at once.
    /// </summary>
    public IEnumerator fadeout(float duration) {
    	float t = duration;
		while(t > 0) {
			t -= RealTime.deltaTime;
			pnl.alpha = Mathf.InverseLerp(0, duration, t);
			yield return null;
		}
        onFinish();
	}

    public IEnumerator fadein(float duration) {
    	float t = duration;
		while(t > 0) {
			t -= RealTime.deltaTime;
			pnl.alpha = Mathf.InverseLerp(duration, 0, t);
			yield return null;
		}
    }

    public void onFinish() {
        GetComponent<UIMCSMessageBox>().cancelDialog();
    }
}
