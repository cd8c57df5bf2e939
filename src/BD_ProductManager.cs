/*
 * Keeps an inspector-set list of product records and publishes the most recently awoken manager
 * through a static field. `getProduct` finds a record by id. `BDProduct` stores raw text keys and
 * turns them into display strings through `TextManager` when asked.
 */
using System;

using System.Collections.Generic;
using UnityEngine;

public class BD_ProductManager : MonoBehaviour {
    public static BD_ProductManager instance;

    public List<BDProduct> products;

    /// <summary>
    /// Linear search that returns the first record whose id matches, or null when none does. A
    /// record with a null `pr_id` throws here.
    /// </summary>
    public BDProduct getProduct(string pr_id){
        foreach(BDProduct p in products){
            if( p.pr_id.Equals( pr_id )){
                return p;
            }
        }
        return null;
    }

    void Awake(){
        instance = this;
    }
}


[System.Serializable]
public class BDProduct{

    public string pr_id;
    public string title;
    public string btnThumbSprite;
    public string detailImage;
    public string detailInfoText;
    public int price;
    public string iap_price;

    public int chargeQtyAndroid;
    public int chargeQtyIOS;

    public string getTitle(){
        return TextManager.GetText( title );
    }
    
    public string getBtnThumbSprite(){
        return TextManager.GetText( btnThumbSprite );
    }
    
    public string getDetailImage(){
        return TextManager.GetText( detailImage );
    }
    
    public string getDetailInfoText(){
        // Fills the `#CNT#` placeholder in the localized text with the charge quantity, formatted
        // with `AppConfig.kScoreFormat`.
        return  TextManager.GetText( detailInfoText ).Replace( "#CNT#" , getChargeQty().ToString( AppConfig.kScoreFormat ) );
    }
    
    public int getPrice(){
        return price;
    }

    public int getChargeQty()
    {
        // The Android quantity is returned on every platform, and `chargeQtyIOS` is not read in
        // this class.
        return chargeQtyAndroid;
    }
}
