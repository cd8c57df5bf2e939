/*
 * Variant EULA popup with no web view: show animates in, loads its contents once, clears the
 * scene's loading state and then polls the agree checkbox each frame.
 */
using UnityEngine;
using LitJson;
using System.Collections;

public class EULAPanelControllerIXVOVAN2Cyronex : UIMCSMessageBox
{
	public UICheckbox chkAgreed1;
	public bool contentsLoaded = false;
	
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
	}

	public IEnumerator show()
	{
		btnPressed = false;
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.3f, "onupdate", "OnFadeInUpdate" ));
		iTween.ScaleFrom(pnlMessageBox.gameObject, iTween.Hash("scale", Vector3.one*0.6f,
			                                                       "time", 0.3f,
			                                                       "easetype", "spring"));

		// contentsLoaded makes the contents load only once for each instance.
		if(!contentsLoaded)
		{
			yield return StartCoroutine(coLoadContents());
			contentsLoaded = true;
		}
		
		EulaSceneController.instance.setLoading(false);

		bool canProceed = false;

		// The loop ends once btnPressed is true, whether it is set elsewhere or here when
		// chkAgreed1 is ticked, which also forces a positive result.
		while(!btnPressed)
		{
			if(chkAgreed1.isChecked)
			{
				canProceed = true;
				btnPressed = true;
				dialogResult = UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.positive;
			}

			yield return null;
		}
	}
}
