/*
 * Fills the coin shop's quantity and price labels from GameProgressManager on Start. Each
 * onBuyCoin handler starts KKHomeManager's buyCoin coroutine for one zero-based slot.
 */
using UnityEngine;

public class CoinlShopControl : MonoBehaviour {


	public UILabel[] lblQty;
	public UILabel[] lblPrice;

	// Use this for initialization
	void Start () {

		// lblPrice is indexed alongside lblQty, so it needs at least as many labels.
		for (int i = 0; i < lblQty.Length; i++) {
			lblQty[i].text = "+" + GameProgressManager.GetInstance().getCoinShop_Qty(i).ToString();
			lblPrice[i].text = GameProgressManager.GetInstance().getCoinShop_Price(i).ToString();
		}

	}
		
	/// <summary>
	/// Handler numbers run one above the slot, so 01 buys slot 0.
	/// </summary>
	void onBuyCoin01()
	{
		StartCoroutine(KKHomeManager.instance.buyCoin(0));
	}

	void onBuyCoin02()
	{
		StartCoroutine(KKHomeManager.instance.buyCoin(1));
	}
	
	void onBuyCoin03()
	{
		StartCoroutine(KKHomeManager.instance.buyCoin(2));
	}
	void onBuyCoin04()
	{
		StartCoroutine(KKHomeManager.instance.buyCoin(3));
	}
	void onBuyCoin05()
	{
		StartCoroutine(KKHomeManager.instance.buyCoin(4));
	}
	void onBuyCoin06()
	{
		StartCoroutine(KKHomeManager.instance.buyCoin(5));
	}
	void onBuyCoin07()
	{
		StartCoroutine(KKHomeManager.instance.buyCoin(6));
	}
}
