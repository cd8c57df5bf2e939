/*
 * Runs one gold bar shop item, chosen by the one-based product_index, which becomes zero-based
 * when querying GameProgressManager and KKHomeManager. Start fills the price, quantity and sprite,
 * then checks the spot event. It rechecks whenever OS_SpotEventManager raises OnSpotEventUpdated
 * while the item is enabled. While "shop_extra_bill" is valid with a positive value and the
 * product has event quantity, a panel shows the combined amount and Update counts down to the
 * event end. Buy handlers start the purchase coroutine on this component.
 */
using UnityEngine;
using System;

public class GoldBarShopControl : MonoBehaviour
{
    public int product_index;
    public UILabel[] lblQty;
    public UILabel[] lblEventQty;
    public UILabel[] lblPrice;
    public UISprite ribbon;
    public UISprite goldbarImg;
    public string goldbarImgFormatString;

    public GameObject pnlEventBill;
    public UILabel lblRemaining;
    public UILabel lblEventBillQty;

    /// <summary>
    /// Stays DateTime.MinValue until an event is seen, which keeps Update's countdown off.
    /// </summary>
    DateTime endTime;

    // Use this for initialization
    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps disabled or destroyed items from
        // getting callbacks.
        OS_SpotEventManager.OnSpotEventUpdated += HandleOnSpotEventUpdated;
    }

    void OnDisable()
    {
        OS_SpotEventManager.OnSpotEventUpdated -= HandleOnSpotEventUpdated;
    }

    void HandleOnSpotEventUpdated()
    {
        if (OS_SpotEventManager.instance.isEventValid("shop_extra_bill") && OS_SpotEventManager.instance.getSpotEventValue("shop_extra_bill") > 0
            && GameProgressManager.GetInstance().getGoldBar_EventQty(product_index - 1) > 0)
        {
            pnlEventBill.SetActive(true);
            // Shows base plus event quantity, e.g. 100 and 20 give "+120".
            lblEventBillQty.text = "+" + (GameProgressManager.GetInstance().getGoldBar_Qty(product_index - 1) + GameProgressManager.GetInstance().getGoldBar_EventQty(product_index - 1));
            endTime = OS_SpotEventManager.instance.getEndHour("shop_extra_bill");
        }
        else
        {
            pnlEventBill.SetActive(false);
        }
    }

    void Update()
    {
        if (endTime > DateTime.MinValue && pnlEventBill.activeInHierarchy == true)
        {
            TimeSpan t = endTime - System.DateTime.Now;

            if(t.TotalSeconds >= 0)
            {
                // The "##" in the localized text becomes the time placeholders; under one hour
                // only minutes and seconds show. TimeSpan.Hours drops whole days.
                if(t.Hours > 0)
                    lblRemaining.text = string.Format(TextManager.GetText("SPOT_EVENT_TIME_REMAINING").Replace("##", "{0}:{1}:{2}"), t.Hours, t.Minutes, t.Seconds);
                else
                    lblRemaining.text = string.Format(TextManager.GetText("SPOT_EVENT_TIME_REMAINING").Replace("##", "{0}:{1}"), t.Minutes, t.Seconds);
            }
            else
            {
                // Hides the panel once the end time has passed.
                pnlEventBill.SetActive(false);
            }
        }
    }

    void Start()
    {
        for (int i = 0; i < lblQty.Length; i++)
        {
            lblPrice[i].text = GameProgressManager.GetInstance().getGoldBar_Price(product_index - 1);
        }

        for (int j = 0; j < lblPrice.Length; j++)
        {
            lblQty[j].text = "+" + GameProgressManager.GetInstance().getGoldBar_Qty(product_index - 1).ToString();
        }

        goldbarImg.spriteName = string.Format(goldbarImgFormatString, product_index);

        HandleOnSpotEventUpdated();
    }

    /// <summary>
    /// Maps product_index 1 to 6 onto purchase indices 0 to 5; other values do nothing.
    /// </summary>
    void onBuyGoldbar()
    {

        switch (product_index)
        {

            case 1:
                StartCoroutine(KKHomeManager.instance.buyGoldbar(0));
                break;
               

            case 2:
                StartCoroutine(KKHomeManager.instance.buyGoldbar(1));
                break;
               

            case 3:
                StartCoroutine(KKHomeManager.instance.buyGoldbar(2));
                break;

            case 4:
                StartCoroutine(KKHomeManager.instance.buyGoldbar(3));
                break;

            case 5:
                StartCoroutine(KKHomeManager.instance.buyGoldbar(4));
                break;

            case 6:
                StartCoroutine(KKHomeManager.instance.buyGoldbar(5));
                break;

        }
        
    }

	void onBuyGoldbar01(){
		StartCoroutine(KKHomeManager.instance.buyGoldbar(0));

		KKHomeManager.instance.logBuyGoldBar(10);
	}
	void onBuyGoldbar02(){
		StartCoroutine(KKHomeManager.instance.buyGoldbar(1));

		KKHomeManager.instance.logBuyGoldBar(21);
	}
	void onBuyGoldbar03(){
		StartCoroutine(KKHomeManager.instance.buyGoldbar(2));
		
		KKHomeManager.instance.logBuyGoldBar(55);
	}
	void onBuyGoldbar04(){
		StartCoroutine(KKHomeManager.instance.buyGoldbar(3));

		KKHomeManager.instance.logBuyGoldBar(120);
	}
	void onBuyGoldbar05(){
		StartCoroutine(KKHomeManager.instance.buyGoldbar(4));

		KKHomeManager.instance.logBuyGoldBar(360);
	}
	void onBuyGoldbar06(){
		StartCoroutine(KKHomeManager.instance.buyGoldbar(5));

		KKHomeManager.instance.logBuyGoldBar(675);
	}	

	/// <summary>
	/// Buys index n as given; only n equal to 6 also logs a purchase.
	/// </summary>
	public void onBuyGoldbar (int n){

		StartCoroutine (KKHomeManager.instance.buyGoldbar (n));
		if(n == 6) KKHomeManager.instance.logBuyGoldBar(140);

	}	
}
