/*
 * Singleton holding the team slot limit maxCount, which OS_TeamManager checks before adding
 * members, and whether that limit has reached the last price tier.
 */
using UnityEngine;

public class OS_TeamSlotManager : MonoBehaviour {

    public static OS_TeamSlotManager instance;

    public float maxCount;

    public OS_TeamSlotInfoAdmin admin;

    public float MaxCount
    {
        set
        {
            maxCount = value;
            onUpdateData();
        }
    }

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        OS_PlayerData.OnPlayerDataUpdated += onUpdateData;
    }

    void OnDisable()
    {
        OS_PlayerData.OnPlayerDataUpdated -= onUpdateData;
    }

    void onUpdateData()
    {
    }

    public static event System.Action<int> OnTeamSlotCntUpdated;

    /// <summary>
    /// Full when maxCount reaches the level of the last teamSlotPrices entry; for example, a last
    /// level of 10 with maxCount 10 gives true. prices must not be empty.
    /// </summary>
    public bool isFullCnt()
    {
        int lastLevel = OS_Products.instance.teamSlotPrices.prices[OS_Products.instance.teamSlotPrices.prices.Length - 1].level;
        return maxCount >= lastLevel;
    }
}

[System.Serializable]
public class OS_TeamSlotInfoAdmin
{
    public int maxCount;
    public int stockCount;

    public GameProgressManager.PRICE_TYPE price_type;
    public int start_price;
    public int end_price;
}
