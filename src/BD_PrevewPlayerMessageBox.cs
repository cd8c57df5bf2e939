/*
 * Message box whose show coroutine returns only after a button handler sets btnPressed.
 */
using UnityEngine;
using System.Collections;

public class BD_PrevewPlayerMessageBox : UIMCSMessageBox {

	public IEnumerator show(){
		fireWinOpen();
		alertSnd();
		
		btnPressed = false;
		if(!disablePopAnimation){
			doShowEffect();
		}
		// Waits one frame at a time until a button is pressed.
		while(!btnPressed){
			yield return null;
		}

	}

	protected void onClickBtnNegative(){
		btnPressed = true;
		dialogResult = UIMCS_MESSAGEBOX_RESULT.negative;
	}
}
