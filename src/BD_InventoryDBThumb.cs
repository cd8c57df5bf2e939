/*
 * One inventory thumbnail: shows a prop's sprite, whether it is equipped and whether it is locked,
 * and equips or unequips it when its toggle changes. The first setInventoryDBIndex overload stores
 * the level and item; the shorter overload refreshes the view from that stored item. Equipping
 * also reports a daily quest action for the item's type.
 */
using UnityEngine;

public class BD_InventoryDBThumb : MonoBehaviour {
	public GameObject contentsPanel;
	public UIToggle toggle;
	public UISprite thumb;
	public UISprite spriteLock;
	private int levelIndex;
	private BD_InventoryDBItem item;
	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Sprite names come from the prop enum's text, so the atlas needs a sprite for each prop name.
	/// </summary>
	public void setInventoryDBIndex(int level, BD_InventoryDBItem item, int n)
	{
		this.levelIndex = level;
		this.item = item;
		thumb.spriteName = this.item.prop.ToString();
		toggle.Set(BD_CharacterPropsManager.instance.isEquip(this.item.prop), false);

		// Locked items are grayed with a lock shown and their toggle hidden, so they can't be
		// equipped from here.
		if(!this.item.unlocked)
		{
			spriteLock.gameObject.SetActive(true);
			thumb.color = Color.gray;
			toggle.gameObject.SetActive(false);
		}
		else
		{
			spriteLock.gameObject.SetActive(false);
			thumb.color = Color.white;
			toggle.gameObject.SetActive(true);
		}

	}

	/// <summary>
	/// Only valid after the three-argument overload has stored item; it does not change levelIndex.
	/// </summary>
	public void setInventoryDBIndex(int level, int n)
	{		
		thumb.spriteName = item.prop.ToString();
		toggle.Set(BD_CharacterPropsManager.instance.isEquip(item.prop), false);
		
		if(!item.unlocked)
		{
			spriteLock.gameObject.SetActive(true);
			thumb.color = Color.gray;
			toggle.gameObject.SetActive(false);
		}
		else
		{
			spriteLock.gameObject.SetActive(false);
			thumb.color = Color.white;
			toggle.gameObject.SetActive(true);
		}
		
	}



	
	public void setNull()
	{
		contentsPanel.SetActive(false);
	}

	/// <summary>
	/// Equipping passes true to setItem and counts a change quest for hat, clothes, hand or toy;
	/// unequipping passes false and counts no quest.
	/// </summary>
	public void OnToggleItem()
	{

		if(UIToggle.current.value)
		{
			BD_CharacterPropsManager.instance.setItem(levelIndex, item.propType, item.prop, true);

			if(item.propType == BD_CharacterPropsManager.INVENTORY_TYPE.HAT)
				BD_DailyQuestManager.instance.commitQuestAction(BD_DailyQuestManager.QUEST_TYPE.change_head_accessory, null);
			else if(item.propType == BD_CharacterPropsManager.INVENTORY_TYPE.CLOTHES)
				BD_DailyQuestManager.instance.commitQuestAction(BD_DailyQuestManager.QUEST_TYPE.change_clothe, null);
			else if(item.propType == BD_CharacterPropsManager.INVENTORY_TYPE.HAND)
				BD_DailyQuestManager.instance.commitQuestAction(BD_DailyQuestManager.QUEST_TYPE.change_hand, null);
			else if(item.propType == BD_CharacterPropsManager.INVENTORY_TYPE.PROP)
				BD_DailyQuestManager.instance.commitQuestAction(BD_DailyQuestManager.QUEST_TYPE.change_toys, null);


		}
		else
		{
			BD_CharacterPropsManager.instance.setItem(levelIndex, item.propType, item.prop, false);
		}
	}



}
