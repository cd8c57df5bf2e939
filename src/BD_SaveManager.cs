/*
 * Keeps the character props manager's inventory in PlayerPrefs as JSON under a single key. It
 * restores on Start and writes a fresh serialization whenever the manager reports an inventory
 * update. Restore only overwrites fields of entries the manager already has, matching saved
 * entries to existing ones by position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DorroRix;

public class BD_SaveManager : MonoBehaviour {

	BD_CharacterPropsManager pm;
	public static BD_SaveManager instance;
	void OnEnable(){
		BD_CharacterPropsManager.OnInventoryUpdated += HandleOnInventoryUpdated;
	}
	void OnDisable(){
		BD_CharacterPropsManager.OnInventoryUpdated -= HandleOnInventoryUpdated;
	}

	void HandleOnInventoryUpdated ()
	{
		onNeedSave();
	}

	void Awake(){
		instance = this;
	}

	void Start(){
		pm =  GetComponent<BD_CharacterPropsManager>();
		restore();
	}

	void restore(){
		// An absent key reads as empty, so a first run skips restoring and keeps the manager's
		// defaults.
		if( !PlayerPrefs.GetString("DF_CharacterPropManager",string.Empty).Equals(string.Empty)){

			Hashtable data = (Hashtable)DorroRix.MiniJSON.jsonDecode(PlayerPrefs.GetString("DF_CharacterPropManager", string.Empty));

			ArrayList infos = data["inventoryInfo"] as ArrayList;
			// Saved entry i overwrites the manager's entry i, so the manager needs at least as
			// many entries as the save. A name not in PROPS makes Enum.Parse throw and stops the
			// restore there.
			for(var i=0;i<infos.Count;i++){
				Hashtable target = infos[i] as Hashtable;
				BD_InventoryInfo i1 = this.pm.inventoryInfo[i];
				i1.outfit = (BD_CharacterPropsManager.PROPS) System.Enum.Parse(typeof(BD_CharacterPropsManager.PROPS), target["outfit"].ToString());
				i1.hat = (BD_CharacterPropsManager.PROPS) System.Enum.Parse(typeof(BD_CharacterPropsManager.PROPS), target["hat"].ToString());
				i1.hand = (BD_CharacterPropsManager.PROPS) System.Enum.Parse(typeof(BD_CharacterPropsManager.PROPS), target["hand"].ToString());
				i1.props = ToPropEnumList(getEnumsVal(target,"props"));
			}

			ArrayList inventoryDBs = data["inventoryDB"] as ArrayList;
			for(var i=0;i<inventoryDBs.Count;i++){
				Hashtable target = inventoryDBs[i] as Hashtable;
				ArrayList itemsList = (target)["itemsList"] as ArrayList;
				// Only the unlocked flag of each item is restored; the cast needs the decoded
				// value to be a boolean.
				for(var j=0;j<itemsList.Count;j++){
					BD_InventoryDBItem t1 = this.pm.inventoryDB[i].itemsList[j];
					t1.unlocked = (bool) ( (itemsList[j] as Hashtable)["unlocked"]);

				}
			}


		}
	}

	int getEnumVal(Hashtable table, string key){
		// Reads the nested table's value__ entry and parses it as an int.
		Hashtable t = table[key] as Hashtable;
		return int.Parse(t["value__"].ToString());
	}

	List<string> getEnumsVal(Hashtable table, string key){
		List<string> r = new List<string>();
		ArrayList t = table[key] as ArrayList;
		// Each element is cast to string, so a non-string element throws.
		foreach(string i in t){
			r.Add(i);
		}
		return r;
	}

	BD_CharacterPropsManager.PROPS ToPropEnum(int i){
		return (BD_CharacterPropsManager.PROPS)i;
	}

	List<BD_CharacterPropsManager.PROPS> ToPropEnumList(List<string> i){
		List<BD_CharacterPropsManager.PROPS> r= new List<BD_CharacterPropsManager.PROPS>();
		foreach(string t in i){
			r.Add((BD_CharacterPropsManager.PROPS) System.Enum.Parse(typeof(BD_CharacterPropsManager.PROPS),t ));
		}
		return r;
	}

	void Update(){
	}

	void onNeedSave(){
		print("saveing state");

		string json =  SerializationUtil.serialize<BD_CharacterPropsManager>(this.pm);
		print("saveing:" + json);
		PlayerPrefs.SetString("DF_CharacterPropManager", json);
	}
}
