/*
 * Holds coin packs priced in bills as set in the inspector; buildData does nothing, so Awake
 * leaves the array unchanged.
 */
using UnityEngine;

public class OS_ShopCoin : MonoBehaviour, IMCSServerData {

    public string server_key;
    public OS_GameData_ShopCoin[] shop_coin;

    public void buildData()
    {
    }
    void Awake()
    {
        buildData();
    }
}
[System.Serializable]
public class OS_GameData_ShopCoin
{
	public int qty;
	public int price_in_bills;
    public override string ToString()
    {
        Owl.Converter.Converter.SetUtils(Owl.Converter.JsonMiniConverter.instance);
        return Owl.Converter.Converter.ToJson(this);
    }
}
