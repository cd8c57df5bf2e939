/*
 * Holds ticket packs priced in bills as set in the inspector; buildData does nothing. ToString on
 * a pack serialises it to JSON.
 */
using UnityEngine;

public class OS_ShopTicket : MonoBehaviour, IMCSServerData {
    public string server_key;
    public OS_GameData_ShopTicket[] shop_ticket;
    public static OS_ShopTicket instance;

    public void buildData()
    {
    }
    void Awake()
    {
        buildData();
    }
}

[System.Serializable]
public class OS_GameData_ShopTicket {
	public int qty;
	public int price_in_bills;
    public override string ToString()
    {
        Owl.Converter.Converter.SetUtils(Owl.Converter.JsonMiniConverter.instance);
        return Owl.Converter.Converter.ToJson(this);
    }
}
