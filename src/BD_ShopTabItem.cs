/*
 * Holds the index that BD_ShopTab reads from a toggled tab.
 */
using UnityEngine;

public class BD_ShopTabItem : MonoBehaviour {
	public int tabIndex = 0;
}
