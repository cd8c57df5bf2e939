/*
 * Shows a commander coupon offer priced from the first entry of OS_Products.commanderCouponPrices
 * and handles buying it. Start labels every quantity as +1 and sets the buy button's price.
 * onBuyCoupon starts a coroutine that checks the player's budget. If it is enough, the coroutine
 * asks the server for one coupon, syncs the reply into GameProgressManager, shows a toast and
 * closes the dialog. Otherwise it offers to open the shop for the matching currency.
 */
using UnityEngine;
using System.Collections;

public class CommanderCouponShopControl : MonoBehaviour {


	public UILabel[] lblQty;

	public UIMCS_TimedUpgradePriceBtn btnBuy;


	// Use this for initialization
	void Start () {
		
		for (int i = 0; i < lblQty.Length; i++) {
			lblQty[i].text = "+1";
		}

		OS_PR_Price pr = OS_Products.instance.commanderCouponPrices[0]; 
		// buy_money_type is a string that must equal a PRICE_TYPE member name, or Enum.Parse
		// throws.
		btnBuy.setPrice((GameProgressManager.PRICE_TYPE)System.Enum.Parse( typeof(GameProgressManager.PRICE_TYPE),  pr.buy_money_type ), pr.buy_price );
	}




	
	public void onBuyCoupon()
	{
		OS_PR_Price pr = OS_Products.instance.commanderCouponPrices[0]; 
		StartCoroutine( coOnBuyCoupon( pr ) );
	}

	IEnumerator coOnBuyCoupon(OS_PR_Price product)
	{
		if( KKHomeManager.instance.hasEnoughBudget( product.buy_price, BRANELORSysUtil.ToPriceType( product.buy_money_type ) ) )
		{
			
			string item_id = product.pr_id;
			MCSWWW www = new MCSWWW(BRANELORServerUtil.instance.getURL_buy_commander_coupon(item_id, 1));
			KKHomeTools.setLoading(true);
			yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
			KKHomeTools.setLoading(false);

			if(www.wwwStatus == MCSWWW.WWW_STATUS.ok) 
			{
				// The response body is JSON decoded into a Hashtable, which syncResult applies to
				// local progress.
				Hashtable r = (Hashtable)DorroRix.MiniJSON.jsonDecode(www.www.text);
				GameProgressManager.GetInstance().syncResult(r);
			}
			
			yield return null;
			
			KKHomeManager.instance.toast(TextManager.GetText("COMMANDER_COUPON_BUY_OK_TITLE"), TextManager.GetText("COMMANDER_COUPON_BUY_OK_BODY"));
			
			GetComponent<UIMCSMessageBox>().cancelDialog();
			
		}
		else
		{
			UIMCSMessageBox box = KKHomeTools.createMsgBox(KKHomeManager.instance.notEnoughBudgetTitle(BRANELORSysUtil.ToPriceType(product.buy_money_type)), KKHomeManager.instance.notEnoughBudgetConfirmMessage(BRANELORSysUtil.ToPriceType(product.buy_money_type)), TextManager.GetText("YES"), TextManager.GetText("NO")); 
			yield return StartCoroutine(box.show());
			UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT r = box.dialogResult;
			
			box.close();
			// The box is closed before the answer is acted on; only Yes opens the budget shop.
			if(r == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.Yes)
			{
				KKHomeManager.instance.openBudgetShop(BRANELORSysUtil.ToPriceType(product.buy_money_type));
			}
			
		}
		
	}

}
