/*
 * Sets up the instructor purchase panel and carries out the purchase. Start reads the instructor
 * manager's current count. Unless the count is full, it shows the next price from the product
 * price table and a slider from the current count to one more. The buy handler takes the price at
 * that same index and passes it to a coroutine. The coroutine checks the budget, calls the server,
 * syncs the decoded JSON reply into game progress, shows a toast and closes this object's message
 * box. With too little budget it asks whether to open the shop for that currency.
 */
using UnityEngine;
using System.Collections;

public class InstructorShopControl : MonoBehaviour {

	public UILabel[] lblQty;
    public UIMCS_TimedUpgradePriceBtn btnBuy;

	public OS_UI_UpgradeSlider slider;
	public GameObject pnlNoMaxOnly;
	public GameObject pnlMaxOnly;

	/* ================================================================ */
	#region sys
	void Start() {
        // The count doubles as an index into the price table: with 2 instructors, prices[2] is the
        // price of the third, and the slider runs from 2 to 3 out of the table length.
        int cntCurrent = (int)OS_InstructorManager.instance.maxCount;
		if(OS_InstructorManager.instance.isFullCnt()){
			this.slider.setValue(cntCurrent, cntCurrent, OS_Products.instance.instructorPrices.prices.Length);

			this.pnlNoMaxOnly.SetActive(false);
			this.pnlMaxOnly.SetActive(true);
		}
		else{
			this.pnlNoMaxOnly.SetActive(true);
			this.pnlMaxOnly.SetActive(false);

			for(int i = 0; i < this.lblQty.Length; i++) {
				this.lblQty[i].text = "+1";
			}

			OS_PR_Price p = OS_Products.instance.instructorPrices.prices[cntCurrent];
			// Enum.Parse throws if buy_money_type does not name a PRICE_TYPE member.
			this.btnBuy.setPrice((GameProgressManager.PRICE_TYPE)System.Enum.Parse(typeof(GameProgressManager.PRICE_TYPE), p.buy_money_type), p.buy_price);
			this.slider.setValue(cntCurrent, cntCurrent + 1, OS_Products.instance.instructorPrices.prices.Length);


		}
	}
	#endregion sys

	/// <summary>
	/// 강사선생님 구매
	/// </summary>
	public void onBuyInstructor() {
        int cnt = (int)OS_InstructorManager.instance.maxCount;
		// Uses the same index as Start, so the count must be below the price table length.
		OS_PR_Price product = OS_Products.instance.instructorPrices.prices[cnt];

		this.StartCoroutine(this.coOnBuyInstructor(product));
	}
	IEnumerator coOnBuyInstructor(OS_PR_Price product) {
		Debug.Log("coOnBuyInstructor");
		if(KKHomeManager.instance.hasEnoughBudget(product.buy_price, BRANELORSysUtil.ToPriceType(product.buy_money_type))) {
			string item_id = product.pr_id;
			MCSWWW www = new MCSWWW(BRANELORServerUtil.instance.getURL_buy_instructor(item_id, 1));
            KKHomeTools.setLoading(true);
			yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
			KKHomeTools.setLoading(false);
			if(www.wwwStatus == MCSWWW.WWW_STATUS.ok) {
				Hashtable p = (Hashtable)DorroRix.MiniJSON.jsonDecode(www.www.text);

				// 데이터 싱크
				GameProgressManager.GetInstance().syncResult(p);
			}

			yield return null;

            KKHomeManager.instance.toast(TextManager.GetText("INSTRUCTOR_BUY_OK_TITLE"), TextManager.GetText("INSTRUCTOR_BUY_OK_BODY"));

			this.GetComponent<UIMCSMessageBox>().cancelDialog();
		}
		else {
			UIMCSMessageBox box = KKHomeTools.createMsgBox(
				KKHomeManager.instance.notEnoughBudgetTitle(BRANELORSysUtil.ToPriceType(product.buy_money_type)), 
				KKHomeManager.instance.notEnoughBudgetConfirmMessage(BRANELORSysUtil.ToPriceType(product.buy_money_type)),
				TextManager.GetText("YES"),
				TextManager.GetText("NO")
				);
			yield return StartCoroutine(box.show());
			
			UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT result = box.dialogResult;
			box.close();
			if(result == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.ok) {
				// 프로모션
				KKHomeManager.instance.openBudgetShop(BRANELORSysUtil.ToPriceType(product.buy_money_type));
			}
		}
	}
}
