using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class OS_ItemDrop {
	public string item;
	public float drop_rate;
}

public class OS_PickupDropChanceManager : MonoBehaviour {
	
	public static OS_PickupDropChanceManager instance;
	
	public List<OS_ItemDrop> items;
	
	/// <summary>
	/// Lookup of the inspector drop list by item key; duplicate keys throw in Add.
	/// </summary>
	private Hashtable _items;
	
	void Awake() 	{
		instance = this;
		
		build();
	}	
	
	private void build() {
		_items = new Hashtable();
		
		foreach(OS_ItemDrop od in items) {
			_items.Add(od.item, od);
		}
	}

	public void syncData(Hashtable t)	{
		// Each server value is parsed as a float and overwrites the rate of an existing entry; a
		// key not configured in the inspector is skipped.
		foreach(string key in t.Keys) {
			OS_ItemDrop od = _items[key] as OS_ItemDrop;
			if(od != null) {
				od.drop_rate = float.Parse(t[key] as string);
			}
		}		
	}
	
	public float getDropRate(string key) {
		// Unknown keys return a rate of 0, so such a pickup never drops.
		OS_ItemDrop o = _items[key] as OS_ItemDrop;
		if(o != null) {
			return o.drop_rate;
		}
		
		return 0f;
	}
}
