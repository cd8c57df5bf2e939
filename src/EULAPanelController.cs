/*
 * Shows the EULA HTML in an inline web view placed over the popup, then blocks inside show until
 * the user presses a button with the agree checkbox ticked. An unticked press hides the web view,
 * shows a reminder box and restores the view at the same rectangle. Agreement is saved only when
 * dialogResult is positive, and the web view is closed on exit.
 */
using UnityEngine;
using LitJson;
using System.Collections;

public class EULAPanelController : UIMCSMessageBox
{
	public UIGrid grid;
	public UIDraggablePanel scrollPanel;
	public bool contentsLoaded = false;
	public UICheckbox chkAgreed;
	
	public void OnEnable()
	{
	}

	public void OnDisable()
	{
		base.OnDisable();
	}
	
	void Start()
	{
		base.Start();
		contentsLoaded = false;
	}

	IEnumerator coLoadContents()
	{
		yield return null;
		// Asks every child of the scroll panel to start loading images; objects without a receiver
		// are skipped.
		scrollPanel.gameObject.BroadcastMessage("beginLoadImg", SendMessageOptions.DontRequireReceiver);
		yield return null;
	}

	public IEnumerator show()
	{
		btnPressed = false;
		// Fade-in and spring scale-in, both 0.3 seconds.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.3f, "onupdate", "OnFadeInUpdate" ));
		iTween.ScaleFrom(pnlMessageBox.gameObject, iTween.Hash("scale", Vector3.one*0.6f,
			                                                       "time", 0.3f,
			                                                       "easetype", "spring"));

		MonoBehaviour.print("screen :"+Screen.width+","+Screen.height+" : "+Screen.dpi);

		// The web view rectangle comes from the bounds component: with lt (100,200) and rb
		// (500,900) it is placed at 100,200 with size 400 by 700, and bnd holds the leftmost and
		// rightmost x.
		Vector2 lt = GetComponent<BRANELORWebViewBounds>().getLTPosition();
		Vector2 rb = GetComponent<BRANELORWebViewBounds>().getRBPosition();
		Vector2 bnd = new Vector2(GetComponent<BRANELORWebViewBounds>().getMostLeftPosition().x, GetComponent<BRANELORWebViewBounds>().getMostRightPosition().x);

		BRANELORSysUtil.showInlineWebView(GameProgressManager.GetInstance().eula_html, (int)lt.x, (int)lt.y, (int)(rb.x-lt.x), (int)(rb.y-lt.y), bnd);

		bool canProceed = false;

		while(!canProceed)
		{
			// Waits frame by frame for btnPressed, which is set outside this method.
			while(!btnPressed)
			{			
				yield return null;
			}

			if(chkAgreed.isChecked)
			{
				canProceed = true;
			}
			else
			{
				BRANELORSysUtil.hideInlineWebView();

				// Cleared so the loop waits again for a fresh press after the reminder.
				btnPressed=false;
				UIMCSMessageBox box = GameUtil.createMessageBox(TextManager.GetText("EULA_AGREE_TITLE"),
					TextManager.GetText("EULA_AGREE_BODY"), "OK", string.Empty);
				yield return StartCoroutine(box.show());
				box.close();
				

				// show EULA
				BRANELORSysUtil.restoreInlineWebView((int)lt.x, (int)lt.y, (int)(rb.x-lt.x), (int)(rb.y-lt.y));
			}

			yield return null;
		}

		// Agreement is stored only on a positive result; any other result still closes the web
		// view.
		if(dialogResult == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.positive)
		{
			EULAstatManager.setEulaAgreed(true);
		}
		BRANELORSysUtil.closeInlineWebView();
	}
}
