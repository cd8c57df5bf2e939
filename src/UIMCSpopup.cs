using UnityEngine;

/// <summary>
/// Base of simple popups: a title and up to two buttons. A press on either button sets ret;
/// the popup's coroutines wait for it and clear it again.
/// </summary>
public class UIMCSpopup : MonoBehaviour {

	public UILabel lblTitle;
	public UIButton uiBtnPositive;
	public UIButton uiBtnNegative;

	public bool ret;

	protected void onClickBtnPositive() {
		ret = true;
	}

	protected void onClickBtnNegative() {
		ret = true;
	}
}
