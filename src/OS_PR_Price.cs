using UnityEngine;
using System.Collections;

/// <summary>
/// One price step of a product: what buying it costs, how long it then takes to complete, and
/// what completing it at once costs. level is the step it buys (the slot count, the unit level …).
/// </summary>
[System.Serializable]
public class OS_PR_Price {
	public string pr_id;
	public int level;
	public string buy_money_type;
	public int buy_price;
	public string complete_money_type;
	public int complete_price;
	// Seconds the purchase takes to complete; 0 completes at once.
	public int complete_time;

	/// <summary>
	/// Reads one price from the server's table; numbers may come as strings.
	/// </summary>
	public static OS_PR_Price fromHashtable(Hashtable h) {
		OS_PR_Price p = new OS_PR_Price();
		p.pr_id = h["pr_id"] as string;
		p.level = toInt(h["level"]);
		p.buy_money_type = h["buy_money_type"] as string;
		p.buy_price = toInt(h["buy_price"]);
		p.complete_money_type = h["complete_money_type"] as string;
		p.complete_price = toInt(h["complete_price"]);
		p.complete_time = toInt(h["complete_time"]);
		return p;
	}

	static int toInt(object o) {
		return o == null ? 0 : BRANELORSysUtil.toInt(o.ToString());
	}

	/// <summary>
	/// The completion time as a clock: 600 gives 10:00, 5400 gives 1:30:00; nothing when instant.
	/// </summary>
	public string getFormattedCompleteTime() {
		if(complete_time <= 0)
			return string.Empty;
		int h = complete_time / 3600;
		int m = (complete_time % 3600) / 60;
		int s = complete_time % 60;
		if(h > 0)
			return string.Format("{0}:{1:00}:{2:00}", h, m, s);
		return string.Format("{0:00}:{1:00}", m, s);
	}
}
