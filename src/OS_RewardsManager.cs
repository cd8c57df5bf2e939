/*
 * Keeps the reward table as an array plus a Hashtable keyed by pr_id for lookup. Awake indexes the
 * inspector array. syncData replaces the array with server rows and re-indexes it, so getReward
 * reads the newest build.
 */
using UnityEngine;
using System.Collections;

public class OS_RewardsManager : MonoBehaviour, IMCSServerData {
    private Hashtable _rewards;
    public string server_key;
    public OS_Reward[] rewards;
    public static OS_RewardsManager instance;

    void Awake()
    {
        instance = this;
        buildData();
    }

    public void buildData()
    {
        _rewards = new Hashtable();
        foreach (OS_Reward a in rewards)
        {
            // Hashtable.Add throws on a duplicate pr_id, so ids must be unique.
            _rewards.Add(a.pr_id, a);
        }
    }

    public OS_Reward getReward(string pr_id)
    {
        // Returns null for an id that is not in the table.
        return _rewards[pr_id] as OS_Reward;
    }
    public void syncData(System.Collections.ArrayList serverData)
    {
        rewards = new OS_Reward[serverData.Count];
        for (int a = 0; a < serverData.Count; a++)
        {
            rewards[a] = new OS_Reward();
            // Each row is a Hashtable whose values arrive as strings; qty and gacha_rate are
            // parsed and throw if missing or malformed.
            Hashtable h = serverData[a] as Hashtable;
            rewards[a].pr_id = h["pr_id"] as string;
            rewards[a].qty = int.Parse(h["qty"] as string);
            // Enum.Parse needs type_str to match a REWARDS_TYPE name exactly, such as coins, or it
            // throws.
            rewards[a].reward_type = RewardType(h["type_str"] as string);
            rewards[a].type_str = h["type_str"] as string;
            rewards[a].gacha_rate = float.Parse(h["gacha_rate"] as string);
            rewards[a].reward_name = h["reward_name"] as string;
            rewards[a].description = h["description"] as string;
            rewards[a].pr_thumb = h["pr_thumb"] as string;
            rewards[a].qty_thumb = h["qty_thumb"] as string;
        }
        buildData();
    }
    public OS_Reward.REWARDS_TYPE RewardType(string type_str)
    {
		return (OS_Reward.REWARDS_TYPE) System.Enum.Parse(typeof(OS_Reward.REWARDS_TYPE), type_str);
    }
}
[System.Serializable]
public class OS_Reward
{
    public enum REWARDS_TYPE : int
    {
        coins,
        bills,
        commander_coupon
    }
    public string pr_id;
    public REWARDS_TYPE reward_type;
    public string type_str;
    public int qty;
    public float gacha_rate;
    public string reward_name;
    public string description;
    public string pr_thumb;
    public string qty_thumb;

    public override string ToString()
    {
        // Selects the mini JSON utilities before serialising this reward to JSON.
        Owl.Converter.Converter.SetUtils(Owl.Converter.JsonMiniConverter.instance);
        return Owl.Converter.Converter.ToJson(this);
    }
}
