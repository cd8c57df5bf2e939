/*
 * Serializable data for the props system: a level's equipped items, and a per-level catalogue of
 * items with stage and unlock flags.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BD_InventoryInfo
{
    //equipped item
    public BD_CharacterPropsManager.PROPS outfit;
    public BD_CharacterPropsManager.PROPS hat;
    public BD_CharacterPropsManager.PROPS hand;
    /// <summary>
    /// Unlike the single outfit, hat and hand slots, several props can be equipped at once.
    /// </summary>
    public List<BD_CharacterPropsManager.PROPS> props;
}

[System.Serializable]
public class BD_InventoryDBItem
{
    //DB
    public BD_CharacterPropsManager.INVENTORY_TYPE propType;
    public BD_CharacterPropsManager.PROPS prop;
    public int stage;
    public bool unlocked;
}

[System.Serializable]
public class BD_InventoryDB
{
    public List<BD_InventoryDBItem> itemsList;
    /// <summary>
    /// Returns the first item with the given prop, or null when none matches.
    /// </summary>
    public BD_InventoryDBItem getItem(BD_CharacterPropsManager.PROPS prop)
    {
        foreach (BD_InventoryDBItem item in itemsList)
        {
            if (item.prop == prop)
            {
                return item;
            }
        }
        return null;
    }
}
