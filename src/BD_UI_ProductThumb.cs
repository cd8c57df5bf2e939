/*
 * Sets a thumbnail's title at Start from the product looked up by pr_id.
 */
using UnityEngine;

public class BD_UI_ProductThumb : MonoBehaviour {
	public string pr_id;
	public UISprite btnThumb;
	public UILabel lblTitle;

	void Start () {
		lblTitle.text = BD_ProductManager.instance.getProduct(pr_id).getTitle();
	}

}
