/*
 * Keeps boolean user preferences in PlayerPrefsX under a prefixed key and shows commander,
 * operator and instruction dialogs as coroutines. Each dialog is created from a named UI panel,
 * filled with localized text, awaited through its show coroutine and then closed. With pause set,
 * the time scale is zero while the dialog shows and is set back to 1 afterwards. The shorter
 * overloads forward to the full ones.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class userpref {
	public string key;
	public bool val;
}

public class OS_PlayerCoachManager : MonoBehaviour {
	public static OS_PlayerCoachManager instance;
	
	public userpref[] userprefs;
	
	private Hashtable _userprefs;
	
	void Awake()
	{
		instance = this;	
		
		_userprefs = new Hashtable();
		
		foreach(userpref u in userprefs) {
			_userprefs.Add(u.key, u);
			// The value stored on the device replaces the one set in the inspector.
			u.val = PlayerPrefsX.GetBool("DF_OS_USERPREF_" + u.key);
		}
	}
	
	public bool getUserpref(string key) {
		// Only keys listed in userprefs have entries.
		return (_userprefs[key] as userpref).val;			
	}
	
	public void setUserpref(string key, bool val) {
		(_userprefs[key] as userpref).val = val;
		PlayerPrefsX.SetBool("DF_OS_USERPREF_" + key, val);
	}

	public IEnumerator commDialogCommander(string text_key, bool pause, bool center) {
		UIMCSMessageBox m = BRANELORSysUtil.createUI<UIMCSMessageBox>(center? "Panel z Comm Commander (middle)": "Panel z Comm Commander");		
		m.setText(string.Empty, TextManager.GetText(text_key), string.Empty, string.Empty);
		if(pause) {
			pauseGame();
			// The caller resumes only after show completes; then the box closes and the time scale
			// returns to 1.
			yield return StartCoroutine(m.show());
			
			m.close();
			resumeGame();
		} else {
			// Without pause, show gets 2.5 and the game keeps running.
			yield return StartCoroutine(m.show(2.5f));
			m.close();			
		}
	}
	
	public IEnumerator commDialogOperator(string text_key, OS_CommDialogOperator.OPERATOR_FACE face, bool pause, bool center) {
		UIMCSMessageBox m = BRANELORSysUtil.createUI<UIMCSMessageBox>(center? "Panel z Comm Oper (middle)": "Panel z Comm Oper");
		m.setText(string.Empty, TextManager.GetText(text_key), string.Empty, string.Empty);
		
		m.GetComponent<OS_CommDialogOperator>().setFace(face);
		
		if(pause) {
			pauseGame();		
			yield return StartCoroutine(m.show());
			m.close();			
			resumeGame();
		} else {
			yield return StartCoroutine(m.show(2.5f));
			m.close();			
		}		
	}
    
	
	
	public IEnumerator instructionDialog(UIMCS_OpertorDialog.FACE_EXPRESSION faceEx, int dialog_index, string text_key) {
		yield return StartCoroutine(instructionDialog(faceEx, dialog_index, text_key, true, false));
	}
	
	public IEnumerator instructionDialog(UIMCS_OpertorDialog.FACE_EXPRESSION faceEx, int dialog_index, string text_key, bool pause, bool blackBlockScreen) {
		UIMCSMessageBox m = BRANELORSysUtil.createUI<UIMCSMessageBox>("Panel z Comm Operator");
		m.GetComponent<UIMCS_OpertorDialog>().setFaceExpression(faceEx);
		m.GetComponent<UIMCS_OpertorDialog>().setDialogIndex(dialog_index);
		m.GetComponent<UIMCS_OpertorDialog>().setBlockSprite(blackBlockScreen);
		m.setText(string.Empty, TextManager.GetText(text_key), string.Empty, string.Empty);

		if(pause) {
			pauseGame();		
			yield return StartCoroutine(m.show());
			m.close();			
			resumeGame();
		} else {
			// Unlike the comm dialogs, the unpaused path here calls show without a time value.
			yield return StartCoroutine(m.show());
			m.close();
		}		
	}	
	
	
	public IEnumerator commDialogCommander(string text_key, bool pause) {
		yield return StartCoroutine (commDialogCommander(text_key, pause, false));
	}
	
	public IEnumerator commDialogOperator(string text_key, OS_CommDialogOperator.OPERATOR_FACE face, bool pause) {
		yield return StartCoroutine(commDialogOperator(text_key, face, pause, false));
	}
		
	public void pauseGame() {
		Time.timeScale = 0f;
	}
	
	/// <summary>
	/// Resuming always sets 1, not whatever scale was in effect before pausing.
	/// </summary>
	public void resumeGame() {
		Time.timeScale = 1f;
	}
}
