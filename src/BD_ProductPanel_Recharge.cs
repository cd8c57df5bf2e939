/*
 * Shows a recharge product's price and starts the gold bar purchase that matches its id. While
 * enabled it listens for KKHomeManager.OnProductQueried and rebuilds the detail info, so the price
 * label is refreshed once product info is queried.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class BD_ProductPanel_Recharge : BD_ProductPanel {
	static Dictionary<string,int> ait = null;

	private void OnEnable(){
		KKHomeManager.OnProductQueried += HandleOnProductQueried;
	}
	private void HandleOnProductQueried ()
	{
		doDetailInfo ();
	}
	private void OnDisable(){
		KKHomeManager.OnProductQueried -= HandleOnProductQueried;
	}

	protected override void updateContents ()
	{
	}

	IEnumerator onClickBuy(){
		
		// Maps each known product id to a buyGoldbar index from 0 to 3; any other id starts no
		// purchase.
		switch(selectedProduct.pr_id){
			case "COIN_10000":
				StartCoroutine(KKHomeManager.instance.buyGoldbar(0));
			break;
			case "COIN_25000":
				StartCoroutine(KKHomeManager.instance.buyGoldbar(1));
			break;
			case "COIN_70000":
				StartCoroutine(KKHomeManager.instance.buyGoldbar(2));
			break;
			case "COIN_200000":
				StartCoroutine(KKHomeManager.instance.buyGoldbar(3));
			break;
		}
		yield return null;
	}

	protected override void doDetailInfo ()
	{
		base.doDetailInfo ();
		// The price comes from the queried product info rather than from selectedProduct itself.
		price.text = KKHomeManager.instance.product_ids_info.getProductprice(selectedProduct.pr_id);
	}
}
