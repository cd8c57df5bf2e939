/*
 * Serves as the base for in-game coaching hints. doCoach asks isMatch, which subclasses override.
 * On a match it shows an operator dialog with the configured face, dialog index, arrow target and
 * localized text, optionally pausing the game while the dialog is open, then runs onDismiss. The
 * base isMatch returns false, so the base class alone shows nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MCSUI_INGAME_COACH : MonoBehaviour {
	public int dialog_index;
	
	public UIMCS_OpertorDialog.FACE_EXPRESSION faceEx = UIMCS_OpertorDialog.FACE_EXPRESSION.HAPPY;
	bool blackBlockScreen = false;
	public string text_key;
	public bool pause = false;
	/// <summary>
	/// Set to true only when doCoach decides to show the hint; Start resets it.
	/// </summary>
	public bool isMatched = false;
	public Transform targetTransform;
	public float delay = 0.0f;
	
	void Start () {
		isMatched = false;
	}
	
	void Update () {
	}
	
	public virtual bool isMatch(){
		return false;
	}
	
	public virtual IEnumerator onDismiss(){
		yield return null;
	}
	
	/// <summary>
	/// Must run as a coroutine; it finishes only after the dialog's show coroutine and onDismiss
	/// complete.
	/// </summary>
	public IEnumerator doCoach(){
		if( isMatch() ){
			isMatched = true;
			
			if(delay > 0.0f){
				yield return new WaitForSeconds(delay);
			}
			
			UIMCSMessageBox win = BRANELORSysUtil.createUI<UIMCSMessageBox>("Panel z Comm Operator");
			
			win.GetComponent<UIMCS_OpertorDialog>().setFaceExpression(faceEx);
			win.GetComponent<UIMCS_OpertorDialog>().setDialogIndex(dialog_index);
			win.GetComponent<UIMCS_OpertorDialog>().setBlockSprite( blackBlockScreen );
			
			win.GetComponent<UIMCS_OpertorDialog>().getDialog().setArrowGUIPosition( targetTransform );
			
			win.setText( string.Empty, TextManager.GetText( text_key), string.Empty, string.Empty);
			
			// The pause brackets only the dialog; the game resumes after the window is closed and
			// before onDismiss runs.
			if( pause ){
				OS_PlayerCoachManager.instance.pauseGame();
				yield return StartCoroutine( win.show() );
				win.close();
				OS_PlayerCoachManager.instance.resumeGame();
			}else{
				yield return StartCoroutine( win.show() );	
				win.close();
			}
			
			yield return StartCoroutine( onDismiss() );
		}
	}
}
