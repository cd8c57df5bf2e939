using UnityEngine;
using System.Collections;

/// <summary>
/// The price lists of everything sold for in-game money: unit unlocks, stock and upgrades, team
/// slots, instructors, VS opponent searches and commander coupons. Filled from the level data's
/// "products" table.
/// </summary>
public class OS_Products : MonoBehaviour, IMCSServerData {

	[System.Serializable]
	public class PriceList {
		public OS_PR_Price[] prices = new OS_PR_Price[0];
	}

	public static OS_Products instance;

	public OS_PR_Unit[] units = new OS_PR_Unit[0];
	// The price of the n-th slot or instructor is prices[n], for n already owned.
	public PriceList teamSlotPrices = new PriceList();
	public PriceList instructorPrices = new PriceList();
	public OS_PR_Price[] vsSearchPrices = new OS_PR_Price[0];
	public OS_PR_Price[] commanderCouponPrices = new OS_PR_Price[0];

	private Hashtable _units;

	void Awake() {
		instance = this;
		buildData();
	}

	public void buildData() {
		_units = new Hashtable();
		foreach(OS_PR_Unit u in units) {
			_units[u.unit_id] = u;
		}
	}

	/// <summary>
	/// The table holds "units" (see OS_PR_Unit) and the price lists "team_slot", "instructor",
	/// "vs_search" and "commander_coupon"; a list that is absent keeps its current prices.
	/// </summary>
	public void syncData(Hashtable serverData) {
		if(serverData == null)
			return;

		ArrayList r_units = serverData["units"] as ArrayList;
		if(r_units != null) {
			units = new OS_PR_Unit[r_units.Count];
			for(int i = 0; i < r_units.Count; i++)
				units[i] = OS_PR_Unit.fromHashtable(r_units[i] as Hashtable);
		}
		if(serverData["team_slot"] is ArrayList)
			teamSlotPrices.prices = OS_PR_Unit.readPrices(serverData["team_slot"] as ArrayList);
		if(serverData["instructor"] is ArrayList)
			instructorPrices.prices = OS_PR_Unit.readPrices(serverData["instructor"] as ArrayList);
		if(serverData["vs_search"] is ArrayList)
			vsSearchPrices = OS_PR_Unit.readPrices(serverData["vs_search"] as ArrayList);
		if(serverData["commander_coupon"] is ArrayList)
			commanderCouponPrices = OS_PR_Unit.readPrices(serverData["commander_coupon"] as ArrayList);

		buildData();
	}

	public OS_PR_Unit getUnit(string unit_id) {
		return _units[unit_id] as OS_PR_Unit;
	}

	public OS_PR_Price getUnitUpgradePrice(string unit_id, OS_PR_Unit.OS_PR_UNIT_CATEGORY category, int level) {
		OS_PR_Unit u = getUnit(unit_id);
		if(u == null)
			return null;
		return u.getPrice(category, level);
	}
}
