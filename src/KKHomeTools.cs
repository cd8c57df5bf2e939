/*
 * Holds product ID lists for purchases, plus static UI helpers. BD_ProductIdInfo keeps parallel
 * lists in which one index names the same product across all of them, and the Android list
 * supplies the count and the IDs. KKHomeTools builds friend query strings, spawns message boxes
 * and ranking grid cells from prefabs, and keeps at most one loading panel and one purchase-wait
 * panel in static fields, showing or destroying them on request.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class BD_ProductIdInfo
{
	/// <summary>
	/// The lists are parallel: the same position refers to the same product, so they must stay
	/// aligned in both length and order.
	/// </summary>
	public List<string>
		product_ingame_id,
		product_ids_ios, 
		product_ids_android, 
		product_ids_wiipay,
		product_names_wiipay,	
		product_ids_playcn,
		product_names_playcn,
		product_price_received,
		default_price_cn,
		default_price_usd;

	public string[] getProductsArray()
	{
		return product_ids_android.ToArray();
	}

	public string getProductsCommaSeperatedString()
	{
		return null;
	}

	public int getProductsCount()
	{
		return product_ids_android.Count;
	}
	
	public string getProductInGameId(int n)
	{
		return product_ingame_id[n];
	}
	
	public string getProductId(int n)
	{
		return product_ids_android[n];
	}
	
	public string getProductName (int n)
	{
		return null;
	}

	public string getProductprice (string prid)
	{
		// Walks product_ingame_id in order and returns the price at the matching position. With
		// ids [a, b] and prices [1, 2], b gives 2; no match gives an empty string.
		int i = 0;
		foreach (string prig_id in product_ingame_id) {
			if (prig_id.Equals (prid)) {
				return product_price_received[i];
			}
			i++;
		}
		return string.Empty;
	}

}

public class KKHomeTools : MonoBehaviour {
	
	private static UIMCSLoadingPanel loadingPanel;
	private static UIMCSLoadingPanel loadingWaitPurchasePanel;
	
	public static void setupKKHome()
	{}

	public static string getCustomMessageTemplateID()
	{
		return string.Empty;
	}
	
	public static string friends_qry(Dictionary<string, Hashtable> appFriends)
	{
		return friends_qry(appFriends, /* includeMe */ true);
	}

	public static string friends_qry(Dictionary<string, Hashtable> appFriends, bool includeMe)
	{
		StringBuilder sb = new StringBuilder();
		// Only the {3} argument is used, so the output begins with the friend count, which
		// includes the player when includeMe is true.
		sb.AppendFormat("&friends_count={3}", BRANELORServerUtil.instance.uid, AppConfig.IXVOVAN_APP_KEY, OS_ClientVersion.instance.ClientVersion + BRANELORServerUtil.instance.get_api_tail(), (appFriends.Count + (includeMe ? 1 : 0)).ToString());
		
		int loop = 1;
		// Friends are numbered from 1 in key enumeration order, and the player, if included, takes
		// the next number. Two friends a and b with includeMe give
		// &friends_count=3&friend_1=a&friend_2=b&friend_3= followed by the player's uid.
		foreach(string kakaoID in appFriends.Keys)
		{
			sb.AppendFormat("&friend_{0}={1}", loop.ToString(), kakaoID);
			loop++;
		}

		if(includeMe)
			sb.AppendFormat("&friend_{0}={1}", loop.ToString(), BRANELORServerUtil.instance.uid);
		return sb.ToString();
	}
	
	public static UIMCSMessageBox createMsgBox(string title, string body, string btnPositiveTitle, string btnNegativeTitle)
	{
		// Each call spawns a new box; the caller shows it and closes it.
		UIMCSMessageBox msgbox = (Instantiate(Resources.Load("UI/panel message box")) as GameObject).GetComponent<UIMCSMessageBox>();
		msgbox.setText(title, body, btnPositiveTitle, btnNegativeTitle);
		return msgbox;
	}
	
	public static UIMCSMessageBox createMsgBox(string title, string body, string btnPositiveTitle, string btnNegativeTitle, float z)
	{
		UIMCSMessageBox msgbox = (Instantiate(Resources.Load("UI/panel message box")) as GameObject).GetComponent<UIMCSMessageBox>();
		msgbox.setText(title, body, btnPositiveTitle, btnNegativeTitle);
		return msgbox;
	}
	
	public static void setLoading(bool loading)
	{
		if(loading)
		{
			// A second call while loading reactivates the existing panel instead of spawning
			// another one.
			if(loadingPanel==null) {
				loadingPanel = (Instantiate(Resources.Load("UI/panel loading")) as GameObject).GetComponent<UIMCSLoadingPanel>();
			} else {
				loadingPanel.gameObject.SetActive(true);
			}
		} 
		else 
		{
			// Destroys the panel and drops the reference, so the next show spawns a fresh one.
			if(loadingPanel!=null) Destroy(loadingPanel.gameObject);
			loadingPanel = null;
		}
	}
	
	public static void setLoadingWaitPurchase(bool loading)
	{
		if(loading)
		{
			if(loadingWaitPurchasePanel==null)
				loadingWaitPurchasePanel = (Instantiate(Resources.Load("UI/panel loading wait purchase")) as GameObject).GetComponent<UIMCSLoadingPanel>();
			else
				loadingWaitPurchasePanel.gameObject.SetActive(true);
		}
		else
		{
			if(loadingWaitPurchasePanel!=null) {
				Destroy(loadingWaitPurchasePanel.gameObject);
			} 

		}
	}
	
	public static void updateAllLabels(UILabel[] labels, string val)
	{
		foreach(UILabel lbl in labels)
		{
			if(lbl!=null)
				lbl.text = val;
		}
	}
	
	public static void addSquareCell(UIGrid grid, GameObject RankingCellPrefab)
	{
		Cell_BattleRanking rankInvite = NGUITools.AddChild(grid.gameObject, RankingCellPrefab).GetComponent<Cell_BattleRanking>();
		// Both cell helpers add the same prefab under the grid and differ only in the special cell
		// mode they set.
		rankInvite.special_cell_mode = Cell_BattleRanking.SPECIAL_CELL_MODE.square;
	}
	
	public static void addInviteCell(UIGrid grid, GameObject RankingCellPrefab)
	{
		Cell_BattleRanking rankInvite = NGUITools.AddChild(grid.gameObject, RankingCellPrefab).GetComponent<Cell_BattleRanking>();	
		rankInvite.special_cell_mode = Cell_BattleRanking.SPECIAL_CELL_MODE.invite;
	}
}
