using UnityEngine;
using System.Collections;

/// <summary>
/// The products of one unit type: how many of it a team may stock, and the price steps of each
/// thing that can be bought for it (unlocking, adding stock, upgrading each stat).
/// </summary>
[System.Serializable]
public class OS_PR_Unit {
	public enum OS_PR_UNIT_CATEGORY {
		add_stock,
		unlock,
		upgrade_attack_power,
		upgrade_moving_speed,
		upgrade_defense,
		upgrade_attack_range,
		upgrade_fire_speed
	}

	public string unit_id;
	public int stockCountMax;

	public OS_PR_Price[] add_stock = new OS_PR_Price[0];
	public OS_PR_Price[] unlock = new OS_PR_Price[0];
	public OS_PR_Price[] upgrade_attack_power = new OS_PR_Price[0];
	public OS_PR_Price[] upgrade_moving_speed = new OS_PR_Price[0];
	public OS_PR_Price[] upgrade_defense = new OS_PR_Price[0];
	public OS_PR_Price[] upgrade_attack_range = new OS_PR_Price[0];
	public OS_PR_Price[] upgrade_fire_speed = new OS_PR_Price[0];

	public OS_PR_Price[] getPrices(OS_PR_UNIT_CATEGORY category) {
		switch(category) {
		case OS_PR_UNIT_CATEGORY.add_stock: return add_stock;
		case OS_PR_UNIT_CATEGORY.unlock: return unlock;
		case OS_PR_UNIT_CATEGORY.upgrade_attack_power: return upgrade_attack_power;
		case OS_PR_UNIT_CATEGORY.upgrade_moving_speed: return upgrade_moving_speed;
		case OS_PR_UNIT_CATEGORY.upgrade_defense: return upgrade_defense;
		case OS_PR_UNIT_CATEGORY.upgrade_attack_range: return upgrade_attack_range;
		case OS_PR_UNIT_CATEGORY.upgrade_fire_speed: return upgrade_fire_speed;
		}
		return null;
	}

	/// <summary>
	/// The price of the step to the given level: the step of that level, else the highest step
	/// below it, else the first step. A category with a single step (unlock) costs the same at any level.
	/// </summary>
	public OS_PR_Price getPrice(OS_PR_UNIT_CATEGORY category, int level) {
		OS_PR_Price[] prices = getPrices(category);
		if(prices == null || prices.Length == 0)
			return null;
		OS_PR_Price best = null;
		foreach(OS_PR_Price p in prices) {
			if(p.level == level)
				return p;
			if(p.level < level && (best == null || p.level > best.level))
				best = p;
		}
		return best != null ? best : prices[0];
	}

	/// <summary>
	/// Reads a unit from the server's table: unit_id, stock_count_max, and one list of price steps
	/// per category, named after the category.
	/// </summary>
	public static OS_PR_Unit fromHashtable(Hashtable h) {
		OS_PR_Unit u = new OS_PR_Unit();
		u.unit_id = h["unit_id"] as string;
		u.stockCountMax = h["stock_count_max"] != null ? BRANELORSysUtil.toInt(h["stock_count_max"]) : 0;
		u.add_stock = readPrices(h["add_stock"] as ArrayList);
		u.unlock = readPrices(h["unlock"] as ArrayList);
		u.upgrade_attack_power = readPrices(h["upgrade_attack_power"] as ArrayList);
		u.upgrade_moving_speed = readPrices(h["upgrade_moving_speed"] as ArrayList);
		u.upgrade_defense = readPrices(h["upgrade_defense"] as ArrayList);
		u.upgrade_attack_range = readPrices(h["upgrade_attack_range"] as ArrayList);
		u.upgrade_fire_speed = readPrices(h["upgrade_fire_speed"] as ArrayList);
		return u;
	}

	public static OS_PR_Price[] readPrices(ArrayList list) {
		if(list == null)
			return new OS_PR_Price[0];
		OS_PR_Price[] prices = new OS_PR_Price[list.Count];
		for(int i = 0; i < list.Count; i++)
			prices[i] = OS_PR_Price.fromHashtable(list[i] as Hashtable);
		return prices;
	}
}
