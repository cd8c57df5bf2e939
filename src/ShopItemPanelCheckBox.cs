/*
 * On start, checks the box when GameProgressManager reports the configured item as equipped;
 * otherwise it unchecks it.
 */
using UnityEngine;

public class ShopItemPanelCheckBox : MonoBehaviour {

	public UICheckbox checkbox;
	public EquipTag.ITEM_TAG itemId;
	// Use this for initialization
	void Start () {
		onNeedUpdateContents();
	}
		
	void onNeedUpdateContents(){
		checkbox.value = GameProgressManager.GetInstance().isItemEquipped(itemId);
	}
	
}
