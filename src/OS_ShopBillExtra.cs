/*
 * Holds extra bill shop offers per platform, each with original and extra quantities, and indexes
 * them by platform in Awake.
 */
using System.Collections;
using UnityEngine;

public class OS_ShopBillExtra : MonoBehaviour, IMCSServerData {
	public string server_key;
    public OS_GameData_ShopBillExtra_key[] shop_bill;
    private Hashtable data;

    public void buildData() {
		data = new Hashtable ();
		foreach (OS_GameData_ShopBillExtra_key a in shop_bill) {
			// A duplicate platform makes Hashtable.Add throw.
			data.Add(a.platform,a);
		}
	}

    void Awake () {
		buildData();
	}
	void Start () {
	}
	void Update () {
	
	}
}
[System.Serializable]
public class OS_GameData_ShopBillExtra_key {
	public string platform;
	public OS_GameData_ShopBillExtra_value[] value;
	public override string ToString()
	{
		// Serialises the offer set to JSON through the mini converter.
		Owl.Converter.Converter.SetUtils( Owl.Converter.JsonMiniConverter.instance );
		return Owl.Converter.Converter.ToJson( this );
	} 
}
[System.Serializable]
public class OS_GameData_ShopBillExtra_value {
	public string body;
	public int enabled;
	public string key_index;
	public string popup_duration;
	public string price;
	public int qty_extra;
	public int qty_original;
	public string report_price;
	public string title;
	public override string ToString()
	{
		// Uses the same JSON serialisation for a single offer.
		Owl.Converter.Converter.SetUtils( Owl.Converter.JsonMiniConverter.instance );
		return Owl.Converter.Converter.ToJson( this );
	} 
}
