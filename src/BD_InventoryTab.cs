/*
 * Tags a tab with the inventory grid it selects.
 */
using UnityEngine;

public class BD_InventoryTab : MonoBehaviour {

	public enum INVENTORY_TAB
	{
		outfit,
		hat,
		props
	}

	public INVENTORY_TAB tab;


}
