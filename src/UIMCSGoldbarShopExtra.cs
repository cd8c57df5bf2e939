/*
 * Timed offer popup for extra gold bars. setProduct fills the labels and duration from a product
 * table. show fades and springs the panel in, then waits until a button is pressed or the
 * countdown ends, and close destroys it. Buying starts a purchase coroutine on KKHomeManager and
 * stops the countdown.
 */
using UnityEngine;
using System.Collections;

public class UIMCSGoldbarShopExtra : MonoBehaviour {
	//====================================================================================================
	#region DECLARATIONS
	//====================================================================================================
	public enum UIMCS_MESSAGEBOX_RESULT {positive=0, negative=1, link};
	
	public UILabel          lblTitle;
	public UILabel          lblBody;
	public UIImageButton     btnPositive;
	public UIImageButton     btnNegative;
	public UIPanel          pnlMessageBox;
	public float            zdepth;
	
	protected bool          btnPressed;
	public UIMCS_MESSAGEBOX_RESULT dialogResult;
	public bool rootFixed;
	
	private System.Collections.Hashtable extraProduct;
	
	public UILabel lblOriginalQty;
	public UILabel lblExtraQty;
	public UILabel lblPrice;
	public UISlider progressBarRemainingTime;
	
	private float popup_duration;
	private float elapsed;
	private bool isBuying;
	#endregion
	//====================================================================================================
	#region FUNCTIONS
	//====================================================================================================
	public void Start() {
		btnPressed = false;
		
		// Unless rootFixed is set, the popup is moved under the object tagged TAG_GUI_ROOT_ANCHOR
		// with unit scale and z set to zdepth.
		GameObject UI_GUI_ROOT_ANCHOR = GameObject.FindWithTag("TAG_GUI_ROOT_ANCHOR");
		if(!rootFixed && UI_GUI_ROOT_ANCHOR!=null) {
			transform.parent = UI_GUI_ROOT_ANCHOR.transform;
			transform.localScale = Vector3.one;
			transform.localPosition = new Vector3(0,0, zdepth);
		}
	}
	
	protected void OnFadeInUpdate(float amount) {
		pnlMessageBox.alpha = amount;
	}
	
	/// <summary>
	/// Must run before show, which reads popup_duration. The table needs title, body, price,
	/// qty_original, qty_extra and popup_duration; a missing key throws on ToString, and
	/// popup_duration must parse as a float.
	/// </summary>
	public void setProduct(System.Collections.Hashtable product) {
		extraProduct = product;
		
		lblTitle.text = extraProduct["title"].ToString();
		lblBody.text = extraProduct["body"].ToString();
		lblPrice.text = extraProduct["price"].ToString();
		lblOriginalQty.text = "+" + extraProduct["qty_original"].ToString();
		lblExtraQty.text = "+" + extraProduct["qty_extra"].ToString();
		
		popup_duration = float.Parse(extraProduct["popup_duration"].ToString());
	}
	
	public IEnumerator show() {
		elapsed = 0;
		isBuying = false;
		AudioController.Play("fx_game_wind");
		btnPressed = false;
		
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.3f, "onupdate", "OnFadeInUpdate"));
		iTween.ScaleFrom(pnlMessageBox.gameObject, iTween.Hash("scale", Vector3.one * 0.7f, "time", 0.3f, "easetype", "spring"));
		
		// Example: with popup_duration 5 and 1 s elapsed, the bar shows (5 − 1) / 5 = 0.8. While
		// isBuying, the countdown stops and the bar is hidden, so only a button press ends the
		// wait.
		while(!btnPressed && popup_duration>elapsed) {
			if(!isBuying) {
				elapsed += Time.deltaTime;
				progressBarRemainingTime.sliderValue = (popup_duration - elapsed) / popup_duration;
			}
			else {
				progressBarRemainingTime.gameObject.SetActive(false);
			}
			yield return null;
		}
	}
	
	private void onClickBtnPositive() {
		btnPressed = true;
		dialogResult = UIMCS_MESSAGEBOX_RESULT.positive;
	}
	
	public void onClickBtnNegative() {
		btnPressed = true;
		dialogResult = UIMCS_MESSAGEBOX_RESULT.negative;
	}
	
	/// <summary>
	/// Child objects get a destroyImg message first, with receivers optional, and then the popup
	/// object is destroyed.
	/// </summary>
	public void close() {
		this.gameObject.BroadcastMessage("destroyImg", SendMessageOptions.DontRequireReceiver);
		Destroy(this.gameObject);
	}
	
	private void onBuyExtra() {
		isBuying = true;
		// key_index comes from the product table; index 6 also calls logBuyGoldBar(140).
		int key_index = int.Parse(extraProduct["key_index"].ToString());
		StartCoroutine(KKHomeManager.instance.buyGoldbar(key_index));
		
		if(key_index==6)
			KKHomeManager.instance.logBuyGoldBar(140);
	}
	#endregion
}
