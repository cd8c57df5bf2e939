/*
 * Puts a button behind a parental gate. On press it replaces any open gate window with a new one
 * whose success callback sends functionName to target, passing this object. On release the window
 * is cancelled unless success has already fired. The invoked flag is the state shared between the
 * callback and the release handler.
 */
using UnityEngine;
using System.Collections;

public class MCSUI_ParentalGateButton : MonoBehaviour {
	[HideInInspector]
	public GameObject target;
#pragma warning disable 0169
	[HideInInspector]
	public string functionName;
#pragma warning restore 0169

	
	[HideInInspector]
	public BD_ParentalGateWindow parentalGateWin;
	/// <summary>
	/// Cleared at each press and set by the success callback, so a release after success leaves the
	/// window alone.
	/// </summary>
	bool invoked = false;
	void Awake(){
	}
	
	/// <summary>
	/// Destroying the previous window keeps at most one gate window per button.
	/// </summary>
	void resetExistingParentalGateWindow(){
		if(parentalGateWin != null){
			Destroy(parentalGateWin.gameObject);
		}
	}
	void Start () {
	}
	
	void Update () {
	}
	
	IEnumerator parentalGateOnPress (){
		invoked = false;
		resetExistingParentalGateWindow();
		parentalGateWin = BRANELORSysUtil.createUI<BD_ParentalGateWindow>("panel parental gate");
		parentalGateWin.doListen(
			delegate(){
			print("invoke");
			invoked = true;
			InvokeButtonMessageFunction();
		}
		);
		yield return StartCoroutine( parentalGateWin.GetComponent<UIMCSMessageBox>().show() );
	}
	void parentalGateOnRelease(){
		if(!invoked){
			if(parentalGateWin != null){
				parentalGateWin.cancel ();
			}
		}
	}

	void InvokeButtonMessageFunction(){
		// With DontRequireReceiver, a target that has no method of that name raises no error.
		target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);//call external func

	}
}
