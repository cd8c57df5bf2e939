/*
 * Drives a character dialog popup. Its coroutines show text lines one at a time with a typewriter
 * effect, set a left operator or boss face or the right-hand face, and can dim the background.
 * Each line's typing time is 0.02 s per character plus 0.8 s. When pause is true, they also wait
 * for the inherited ret flag after the positive button is shown. All coroutines share ret,
 * lblTitle and the buttons, so running two at once mixes their state.
 */
using UnityEngine;
using System.Collections;

public class UIMCSCharDialogBox : UIMCSpopup {
	public UISprite dimmer;
	public UIPanel pnlLface;
	public UIPanel pnlRface;
	public enum DIR {left=0, right=1}; 
	public enum OP_FACE {SMILE=0, SAD, TURN_BACK};
	/// <summary>
	/// Indexed by the integer value of OP_FACE, so the order must match SMILE, SAD, TURN_BACK.
	/// </summary>
	string[] op_face_expression_spriteNm = {
		"BK_GUI_shop_chracter_c1",
		"BK_GUI_shop_chracter_c2",
		"BK_GUI_shop_chracter_c3"
	};

	/// <summary>
	/// Shows title with the negative button hidden and waits, frame by frame, until ret becomes
	/// true, then hides the popup one frame later.
	/// </summary>
	public IEnumerator doPopup(string title) {
		
		ret = false;
		print("doPopup");

		if(uiBtnNegative)uiBtnNegative.gameObject.SetActive(false);
		this.gameObject.SetActive(true);
		
		lblTitle.text = title;
		while(!ret) { yield return null; }
		
		

		
		yield return null;
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Each line is shown for its full typing time. With pause true, it then shows the positive
	/// button and waits for ret; with pause false, lines advance on the timer alone.
	/// </summary>
	public IEnumerator toastC(string[] title, bool pause) {

		ret = false;
		if(uiBtnNegative)uiBtnNegative.gameObject.SetActive(false);
		uiBtnPositive.gameObject.SetActive(false);
		dimmer.alpha = 0.000f;
		
		this.gameObject.SetActive(true);

		for(int i=0; i<title.Length; i++) {
			lblTitle.text = title[i];
			TypewriterEffect twe = lblTitle.gameObject.AddComponent<TypewriterEffect>();
			// Example: a 10-character line waits 10 × 0.02 + 0.8 = 1.0 s.
			yield return new WaitForSeconds(title[i].ToString().Length*0.02f + 0.8f);;
			// The positive button is shown here when pause is true, so a press ends this wait.
			uiBtnPositive.gameObject.SetActive(pause);
			while(pause && !ret) { yield return null; }
			ret=false;
			if(i==title.Length-1)
				uiBtnPositive.gameObject.SetActive(pause);
			Destroy(twe);
			ret = false;
			
		}
		uiBtnPositive.gameObject.SetActive(pause);
		
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Unlike toastC, the typing wait ends early when ret turns true, so one press skips the typing
	/// and a second press advances. With pause false, neither wait runs and all lines pass within
	/// the same frame.
	/// </summary>
	public IEnumerator toast(string[] title, bool pause) {

		ret = false;
		if(uiBtnNegative)uiBtnNegative.gameObject.SetActive(false);
		uiBtnPositive.gameObject.SetActive(true);
		dimmer.alpha = 0.000f;
		
		this.gameObject.SetActive(true);

		for(int i=0; i<title.Length; i++) {
			lblTitle.text = title[i];
			TypewriterEffect twe = lblTitle.gameObject.AddComponent<TypewriterEffect>();
			float dtime = title[i].ToString().Length*0.02f + 0.8f;
			float elapsed = 0;
			// elapsed adds scaled frame time, so this wait stretches with Time.timeScale and never
			// runs out at scale 0.
			while(pause && !ret && elapsed < dtime) { 
				print("elapsed: " + elapsed);
				elapsed += Time.deltaTime;
				yield return null; 
			}
			ret=false;
			uiBtnPositive.gameObject.SetActive(pause);
			Destroy(twe);
			
			// The full line is assigned again after the typewriter is removed, before waiting for
			// the confirming press.
			lblTitle.text = title[i];
			while(pause && !ret) { yield return null; }
			ret = false;
			
		}
		uiBtnPositive.gameObject.SetActive(pause);
		
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Like toast, but it sets a left operator face for each line from faces, which needs at least
	/// as many entries as dialog, and dims the background to 0.3.
	/// </summary>
	public IEnumerator showDialogOperator(OP_FACE[] faces, string[] dialog, bool pause=false, bool timeFreeze=false) {
		this.gameObject.SetActive(true);

		ret = false;
		print("doPopup");

		if(uiBtnNegative)uiBtnNegative.gameObject.SetActive(false);
		uiBtnPositive.gameObject.SetActive(true);
		dimmer.alpha = 0.3f;
		
		this.gameObject.SetActive(true);

		for(int i=0; i<dialog.Length; i++) {
			setOperatorFace(faces[i]);

			lblTitle.text = dialog[i];
			TypewriterEffect twe = lblTitle.gameObject.AddComponent<TypewriterEffect>();
			if(i==dialog.Length-1)
				uiBtnPositive.gameObject.SetActive(pause);

			float dtime = dialog[i].ToString().Length*0.02f + 0.8f;
			float elapsed = 0;
			while(pause && !ret && elapsed < dtime) { 
				elapsed += Time.deltaTime;
				yield return null; 
			}
			ret=false;
			uiBtnPositive.gameObject.SetActive(pause);
			Destroy(twe);

			// The scale is saved before freezing and restored after the press, so timeFreeze halts
			// scaled time only while a finished line waits to be confirmed.
			float originalTitmeScale = Time.timeScale;
			if(timeFreeze)
				Time.timeScale = 0;

			lblTitle.text = dialog[i];
			while(pause && !ret) { yield return null; }
			
			if(timeFreeze)
				Time.timeScale = originalTitmeScale;
			ret = false;
		}

		this.gameObject.SetActive(false);
	}

	//========================================================================================================================
	//------------------------------------------------------------------------------------------------------------------------
	//## shorthand
	//------------------------------------------------------------------------------------------------------------------------
	//========================================================================================================================
	public void setPlayerChracter() {
		
	}
	//========================================================================================================================
	//------------------------------------------------------------------------------------------------------------------------
	//## shorthand
	//------------------------------------------------------------------------------------------------------------------------
	//========================================================================================================================
	public void setOperatorFace(OP_FACE faceExpression) {
		// Swaps the sprite on the left panel's "Face" child, then shows the left panel, which
		// hides the right one.
		pnlLface.transform.FindChild("Face").GetComponent<UISprite>().spriteName = op_face_expression_spriteNm[(int)faceExpression];
		showLFace(true);
	}
	//========================================================================================================================
	//------------------------------------------------------------------------------------------------------------------------
	//## shorthand
	//------------------------------------------------------------------------------------------------------------------------
	//========================================================================================================================
	public void showRFace(bool show) {
		// showRFace and showLFace keep the two panels exclusive: showing one hides the other.
		pnlRface.gameObject.SetActive(show);
		pnlLface.gameObject.SetActive(!show);
	}
	//========================================================================================================================
	//------------------------------------------------------------------------------------------------------------------------
	//## shorthand
	//------------------------------------------------------------------------------------------------------------------------
	//========================================================================================================================
	public void showLFace(bool show) {
		pnlLface.gameObject.SetActive(show);
		pnlRface.gameObject.SetActive(!show);
	}

	public void setBossCharacter(int bossIndex) {
		// The boss index is zero-based while sprite names count from 01: index 0 gives "boss01"
		// and index 11 gives "boss12".
		pnlLface.transform.FindChild("Face").GetComponent<UISprite>().spriteName = "boss" + (bossIndex+1).ToString("00");
	}

	/// <summary>
	/// Shows the right face, optionally dims to 0.3, then runs toast and returns when it ends;
	/// showDialogCharacterC does the same with toastC.
	/// </summary>
	public IEnumerator showDialogCharacter(string[] dialogs, bool pause=false, bool dim=true) {
		this.gameObject.SetActive(true);
		setPlayerChracter();
		showRFace(true);
		if(dim)
			dimmer.alpha = 0.3f;
		yield return StartCoroutine(toast(dialogs, pause));
	}

	public IEnumerator showDialogCharacterC(string[] dialogs, bool pause=false, bool dim=true) {
		this.gameObject.SetActive(true);
		setPlayerChracter();
		showRFace(true);
		if(dim)
			dimmer.alpha = 0.3f;
		yield return StartCoroutine( toastC(dialogs, pause) );
	}

	public IEnumerator showDialogBoss(int bossFaceIndex, bool pause=false) {
		dimmer.alpha = 0.000f;
		this.gameObject.SetActive(true);

		setBossCharacter(bossFaceIndex);
		showLFace(true);
		
		// Random.Range with integer bounds excludes 4, so one of three lines is picked; for boss 2
		// the key is DIALOG_BOSS_CHAR_02_01, _02 or _03.
		yield return StartCoroutine( toastC(new string[] { TextManager.GetText("DIALOG_BOSS_CHAR_" + bossFaceIndex.ToString("00") + "_" + (UnityEngine.Random.Range(1,4)).ToString("00")) }, pause) );
		uiBtnPositive.gameObject.SetActive(pause);
		
		// toastC cleared ret after its last line, so with pause true this waits for one more press
		// after the boss line.
		while(pause && !ret) { yield return null; }
	}

	/// <summary>
	/// Reveals the negative button, which each dialog coroutine hides when it starts.
	/// </summary>
	public void showSkipButton() {
		if(uiBtnNegative)uiBtnNegative.gameObject.SetActive(true);
	}
}
