/*
 * Shows an agreement dialog with two scrolling text panels and two agreement checkboxes. show()
 * loads each panel's images once, one after another, then re-activates both panels a frame apart
 * and resets their scroll positions while a loading indicator is up. It then polls every frame
 * until both boxes are checked, records agreement and reports a positive result.
 */
using UnityEngine;
using System.Collections;

public class EULAPanelControllerSCR : UIMCSMessageBox 
{
    public UIToggle chkAgreed1;
    public UIToggle chkAgreed2;

    public UIScrollView scrollPanel1;
    public UIScrollView scrollPanel2;

    public bool contentsLoaded = false;

	public void OnEnable(){
	}
	
	public void OnDisable(){
		base.OnDisable ();
	}

    void Start()
    {
		base.Start ();

        contentsLoaded = false;
    }

	/// <summary>
	/// Re-agreement variant: the first box is pre-checked and locked, so only the second still
	/// needs checking.
	/// </summary>
	public void setInfoShareReAgreement() {
		chkAgreed1.Set (true);
		chkAgreed1.GetComponent<UIButton> ().isEnabled = false;
		chkAgreed2.Set (false);
	}
    
    IEnumerator coLoadContents()
    {
        foreach(EULA_imgLoader il in scrollPanel1.GetComponentsInChildren<EULA_imgLoader>())
            yield return StartCoroutine(il.loadImg());
        
        foreach(EULA_imgLoader il in scrollPanel2.GetComponentsInChildren<EULA_imgLoader>())
            yield return StartCoroutine(il.loadImg());
    }
    
    public new IEnumerator show()
    {
        fireWinOpen();
        doShowEffect();
        
        hostSceneControllerGameObject.BroadcastMessage("setLoading", true, SendMessageOptions.DontRequireReceiver);
        btnPressed = false;
        
        // contentsLoaded keeps images from loading again on later shows; Start resets it to false.
        if(!contentsLoaded)
        {
            yield return StartCoroutine(coLoadContents());
            contentsLoaded = true;
        }
        
        scrollPanel1.gameObject.SetActive(false);
        
        yield return null;
        
        scrollPanel1.gameObject.SetActive(true);
        
        yield return null;
        
        scrollPanel2.gameObject.SetActive(false);

        yield return null;
        
        scrollPanel2.gameObject.SetActive(true);
        
        yield return null;

        scrollPanel1.ResetPosition();
        scrollPanel2.ResetPosition();
        
        hostSceneControllerGameObject.BroadcastMessage("setLoading", false, SendMessageOptions.DontRequireReceiver);
        
        // The loop also ends if btnPressed is set elsewhere, and in that case agreement is not
        // recorded here.
        while (!btnPressed)
        {
            if (chkAgreed1.isChecked && chkAgreed2.isChecked)
            {
                EULAstatManager.setEulaAgreed(true);
                
                btnPressed = true;
                dialogResult = UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.positive;
            }

            yield return null;
        }
    }
}
