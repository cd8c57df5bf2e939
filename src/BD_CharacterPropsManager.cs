/*
 * Keeps the character's props: which items are equipped per level room (inventoryInfo) and which
 * items exist and are unlocked per level (inventoryDB). isEquip answers for the current level room
 * from BD_PlayerData, while setItem and setUnlock take a 0-based level index. Every mutation, and
 * forceInventoryUpdated, raises OnInventoryUpdated; BD_CharacterAnchor turns that into toggleProp
 * broadcasts. getInventoryItems gathers the item list shown for a level.
 */
using UnityEngine;
using System.Collections.Generic;

public class BD_CharacterPropsManager : MonoBehaviour {

    /// <summary>
    /// Members after BD_PROP_NONE take consecutive values, so inserting or reordering one shifts
    /// every later number wherever these are stored as integers.
    /// </summary>
    public enum PROPS {
        BD_PROP_NONE=0, //must leaving this in the first line
        BD_PROP_01_OUTFIT_ORIGINAL, //original is the 100% default.
		BD_PROP_01_OUTFIT_ONE_PIECE,
        BD_PROP_01_OUTFIT_ONE_PIECE2,
        BD_PROP_01_OUTFIT_DIAPER,
        BD_PROP_01_HAT_CATERPILLAR,
        BD_PROP_01_HAT_RABBIT,
        BD_PROP_01_HAND_RATTLE,
        BD_PROP_01_PROP_SHAPE_SORTER,
        BD_PROP_01_PROP_STUFFED_ANIMAL,
        BD_PROP_01_PROP_MOBILE,
        BD_PROP_02_OUTFIT_PRIMARY_SCHOOL_UNIFORM,
        BD_PROP_02_OUTFIT_T_Shirt_and_Jeans,
        BD_PROP_02_OUTFIT_T_Shirt_and_Overalls,
		BD_PROP_02_HAT_BERET,
		BD_PROP_02_HAT_PANDA_HAT,
        BD_PROP_02_HAND_FOLDING_FAN,
		BD_PROP_02_HAND_YOYO,
		BD_PROP_02_PROP_RACE_CAR_TOY,
		BD_PROP_02_PROP_RUBIX_CUBE,

        BD_PROP_03_OUTFIT_S3_Jumpsuit_Outfit,
        BD_PROP_03_OUTFIT_S3_Police_Uniform,
        BD_PROP_03_OUTFIT_S3_Fireman_Uniform,
        BD_PROP_03_HAT_S3_Sports_Headband,
        BD_PROP_03_HAT_S3_Police_Hat,
        BD_PROP_03_HAT_S3_Fireman_Hat,
        BD_PROP_03_HAND_S3_Baseball_Bat,
        BD_PROP_03_HAND_S3_Tennis_Racquet,
        BD_PROP_03_PROP_S3_Soccerball,

        BD_PROP_04_OUTFIT_S4_Dancing_Outfit,
        BD_PROP_04_OUTFIT_S4_Ballroom_Dancing_Outfit,
        BD_PROP_04_OUTFIT_S4_Breakdancing_Outfit,
        BD_PROP_04_HAT_S4_Grass_Headband,
        BD_PROP_04_HAND_S4_Rose,
        BD_PROP_04_HAND_S4_Paint,
        BD_PROP_04_HAND_S4_Trumpet,
        BD_PROP_04_PROP_S4_Guitar,
        BD_PROP_04_PROP_S4_Harp,

        BD_PROP_05_OUTFIT_S5_T_Shirt_And_Ripped_Jeans,
        BD_PROP_05_OUTFIT_S5_T_Shirt_And_Ripped_Overalls,
        BD_PROP_05_OUTFIT_S5_Pirate_Outfit,
        BD_PROP_05_HAT_S5_Headphone,
        BD_PROP_05_HAT_S5_Pirate_Hat,
        BD_PROP_05_HAT_S5_Safe_Helm,
        BD_PROP_05_PROP_S5_Boombox,
        BD_PROP_05_PROP_S5_Football,
        
        BD_PROP_06_OUTFIT_S6_Wizard_Robes,
        BD_PROP_06_OUTFIT_S6_Santa_Suit,
        BD_PROP_06_OUTFIT_S6_Magic_Tuxedo,
        BD_PROP_06_HAT_S6_Wizard_Hat,
        BD_PROP_06_HAT_S6_Santa_Hat,
        BD_PROP_06_HAND_S6_Wand,
        BD_PROP_06_PROP_S6_Bird_Cage_w_bird,
        BD_PROP_06_PROP_S6_Magic_Box,
        BD_PROP_06_PROP_S6_Wunderlampe,
        BD_PROP_05_HAT_S5_Sunglasses,
		
		BD_PROP_07_OUTFIT_IRON_ALLABEX_ORIGINAL_OUTFIT,
		BD_PROP_07_OUTFIT_IRON_ARMOR,
		BD_PROP_07_OUTFIT_SPACE_SUIT,
		BD_PROP_07_OUTFIT_JINBEI,
		
		BD_PROP_08_OUTFIT_S8_Graduation_Gown,
		BD_PROP_08_OUTFIT_S8_Super_Man_Suit,
		BD_PROP_08_OUTFIT_S8_Toga_with_Angle_Wing,
		BD_PROP_08_OUTFIT_S8_Super_Allabex_Original_Outfit,

		BD_PROP_07_HAT_S7_Iron_Helmet,
		BD_PROP_07_HAT_S7_Ultraman_Mask,
		BD_PROP_07_HAND_S7_Light_Sword,
		BD_PROP_07_HAND_S7_Shield,
		BD_PROP_07_HAND_S7_SciFi_Wrench_and_Screwdriver,

		BD_PROP_08_PROP_S8_Flag_On_Pole,
		BD_PROP_08_HAT_S8_Graduation_Cap,
		BD_PROP_08_HAT_S8_Robin_Hood_Hat,
        BD_PROP_08_HAND_Super_Rainbow_Allabex_sword_GP,
		BD_PROP_08_HAND_S8_Ray_Gun,
		BD_PROP_08_PROP_S8_Space_Ship_or_Station
    }

    /// <summary>
    /// CLOTHES is an alias of OUTFIT and shares the value 0.
    /// </summary>
    public enum INVENTORY_TYPE
    {
        OUTFIT = 0,
        HAT,
        HAND,
        PROP, CLOTHES = OUTFIT
    }

    /// <summary>
    /// Equipped items, one entry per level room, indexed 0-based.
    /// </summary>
    public List<BD_InventoryInfo> inventoryInfo;

    /// <summary>
    /// Available items and unlock flags, one entry per level, indexed 0-based.
    /// </summary>
    public BD_InventoryDB[] inventoryDB;

    public static event System.Action OnInventoryUpdated;

    public static BD_CharacterPropsManager instance;

	// Use this for initialization
	void Awake () {
        instance = this;
	}

    /// <summary>
    /// Checks the outfit, hat and hand slots, then the prop list. Asking for BD_PROP_NONE returns
    /// true whenever the hat or hand slot is empty.
    /// </summary>
    public bool isEquip(PROPS p)
    {
        // allabex_level_room is 1-based while inventoryInfo is 0-based. A value of 0 or above Count
        // throws.
        var inventory = inventoryInfo[BD_PlayerData.instance.allabex_level_room - 1];
        if (p == inventory.outfit)
        {
            return true;
        }

        if (p == inventory.hat)
        {
            return true;
        }

        if (p == inventory.hand)
        {
            return true;
        }

        foreach (PROPS prop in inventory.props)
        {
            if (prop == p)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// levelIndex is used directly as a 0-based index. An outfit can only be replaced, not cleared:
    /// OUTFIT with set false changes nothing. Clearing a hat or hand resets the slot to
    /// BD_PROP_NONE whatever prop is passed. Props are kept without duplicates. The update event
    /// fires in every case, including when nothing changed.
    /// </summary>
    public void setItem(int levelIndex, INVENTORY_TYPE inven_type, PROPS prop, bool set)
    {
        var inventory = inventoryInfo[levelIndex];
        if (inven_type == INVENTORY_TYPE.OUTFIT && set)
        {
            inventory.outfit = prop;
        }
        else if (inven_type == INVENTORY_TYPE.HAT)
        {
            if (!set)
            {
                inventory.hat = BD_CharacterPropsManager.PROPS.BD_PROP_NONE;
            }
            else {
                inventory.hat = prop;
            }
        }
        else if (inven_type == INVENTORY_TYPE.HAND)
        {
            if (!set)
            {
                inventory.hand = BD_CharacterPropsManager.PROPS.BD_PROP_NONE;
            }
            else {
                inventory.hand = prop;
            }
        }
        else if (inven_type == INVENTORY_TYPE.PROP)
        {
            if (set)
            {
                if (!inventory.props.Contains(prop))
                {
                    inventory.props.Add(prop);
                }
            }
            else
            {
                if (inventory.props.Contains(prop))
                {
                    inventory.props.Remove(prop);
                }
            }
        }

        if (OnInventoryUpdated != null)
        {
            OnInventoryUpdated();
        }
    }

    /// <summary>
    /// getItem returns null when the prop is not in that level's list, and setting unlocked then
    /// throws.
    /// </summary>
    public void setUnlock(int levelIndex, PROPS prop, bool unlock)
    {
        var inventory = inventoryDB[levelIndex];
        inventory.getItem(prop).unlocked = unlock;

        if (OnInventoryUpdated != null)
        {
            OnInventoryUpdated();
        }
    }


    /// <summary>
    /// Level 1 returns inventoryDB[0]'s own list, so changing it changes the DB. Level n ≥ 2 builds
    /// a new list from inventoryDB[n-1] down to inventoryDB[1], which leaves out inventoryDB[0].
    /// Level 3 gives the items of index 2 followed by those of index 1. Level 0 or below returns an
    /// empty list.
    /// </summary>
    public List<BD_InventoryDBItem> getInventoryItems(int level)
    {
        List<BD_InventoryDBItem> retData = new List<BD_InventoryDBItem>();

        if (level == 1)
        {
            return inventoryDB[0].itemsList;
        }

        for (int i = level; i >= 2; i--)
        {
            print("builing inventory:" + i);
            foreach (BD_InventoryDBItem item in inventoryDB[i-1].itemsList)
            {
                print("adding:" + item.prop);
                retData.Add(item);
            }
        }
        return retData;
    }

    /// <summary>
    /// Raises the update event without a change, so listeners refresh.
    /// </summary>
    public void forceInventoryUpdated()
    {
        if (OnInventoryUpdated != null)
        {
            OnInventoryUpdated();
        }
    }

}
