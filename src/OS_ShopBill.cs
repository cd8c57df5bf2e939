/*
 * Holds bill shop prices per platform, each with a list of purchasable entries. Awake indexes the
 * inspector array by platform; syncData rebuilds the array from server rows and re-indexes it. The
 * instance field exposes the component once Awake has run.
 */
using UnityEngine;
using System.Collections;

public class OS_ShopBill : MonoBehaviour, IMCSServerData {
    public string server_key;
    public OS_GameData_ShopBill_key[] shop_bill;
    private Hashtable data;
    public static OS_ShopBill instance;

    public void buildData()
    {
		print("buildData OS_ShopBill");
        data = new Hashtable();
        foreach (OS_GameData_ShopBill_key a in shop_bill)
        {
            // Hashtable.Add throws if two entries share a platform.
            data.Add(a.platform, a);
        }
    }
    void Awake()
    {
        instance = this;
        buildData();
    }

    public void syncData(System.Collections.ArrayList serverData)
    {
		print("syncData OS_ShopBill ("+serverData.Count+")");
        shop_bill = new OS_GameData_ShopBill_key[serverData.Count];
        for (int a = 0; a < serverData.Count; a++)
        {
            shop_bill[a] = new OS_GameData_ShopBill_key();
            shop_bill[a].platform = (serverData[a] as Hashtable)["platform"] as string;
            // Each server row is a Hashtable with a platform string and a value ArrayList of
            // Hashtables.
            System.Collections.ArrayList valueList = (serverData[a] as Hashtable)["value"] as System.Collections.ArrayList;
            shop_bill[a].value = new OS_GameData_ShopBill_value[valueList.Count];
            for (int v = 0; v < valueList.Count; v++)
            {
                shop_bill[a].value[v] = new OS_GameData_ShopBill_value();
                Hashtable _v = valueList[v] as Hashtable;
                shop_bill[a].value[v].key = _v["key"] as string;
                shop_bill[a].value[v].price = _v["price"] as string;
                // qty arrives as a string and is parsed, which throws if it is missing or
                // malformed; price and report_price stay strings.
                shop_bill[a].value[v].qty = int.Parse(_v["qty"] as string);
                shop_bill[a].value[v].report_price = _v["report_price"] as string;
            }
        }
        buildData();
    }
}
[System.Serializable]
public class OS_GameData_ShopBill_key {
    public string platform;
    public OS_GameData_ShopBill_value[] value;
    public override string ToString()
    {
        // Selects the mini JSON utilities, then serialises this entry including its value array.
        Owl.Converter.Converter.SetUtils(Owl.Converter.JsonMiniConverter.instance);
        return Owl.Converter.Converter.ToJson(this);
    }
}
[System.Serializable]
public class OS_GameData_ShopBill_value {
    public string key;
    public int qty;
    public string price;
    public string report_price;
    public override string ToString()
    {
        Owl.Converter.Converter.SetUtils(Owl.Converter.JsonMiniConverter.instance);
        return Owl.Converter.Converter.ToJson(this);
    }
}
