/*
 * Spawns pooled pickup items at given positions. Each genPickup rolls for at most one configured
 * pickup and places it; the drop rates are copied from OS_PickupDropChanceManager during Awake.
 * For an enemy OS_LifeMover a coin's value comes from the achievement unit table by level, and a
 * breakable prop gives a one-count coin. Nothing drops until a commander exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class PickeUpInfo {
	public string key;
	public PoolableObject prefab;
	public Transform parent;
	public string fx_snd;
	public float genRate;
	public float higherChanceWhenLifeBelow;
	public float higherChanceWhenCPBelow;
}

public class OS_PickupManager : MonoBehaviour {
	
	public static OS_PickupManager instance;
	
	public OS_Pickup pickupCoin;
	public Transform pickupParent;
	public PickeUpInfo[] pickups;
	
	private Hashtable pickupTable;
	
	void Awake()
	{
		instance = this;	
		pickupTable = new Hashtable();
		
		// Rates are read through OS_PickupDropChanceManager.instance, so that manager must have
		// built its table in its own Awake before this runs.
		loadDropRate();
				
		foreach(PickeUpInfo pu in pickups) {
			pickupTable.Add(pu.key, pu);
		}
	}
	
	private void loadDropRate() {
		foreach(PickeUpInfo pu in pickups) {		
			pu.genRate = OS_PickupDropChanceManager.instance.getDropRate(pu.key);
		}	
	}
	
	public void genPickup(Vector3 pos, OS_LifeMover force) {
		// 초기에는 몬스터 피격에 아무것도 드랍 하지 않음
		if(OS_ForcesController.instance.commander == null) {
			return;
		}
		
		if(! PolyNav2D.current.PointIsValid(pos)) {
			return;
		}		
		
		string picked = getPickupGenIndex();
		if(picked != null) {
			// A non-enemy force still rolls but gets no drop.
			if(force.forceSide == OS_LifeMover.FORCE_SIDE.enemy) {
				GameObject itemDrop = genPickup(picked);			
				OS_ItemCoin coin = itemDrop.GetComponent<OS_ItemCoin>();
				if(coin != null) {				
					OS_SE_UNIT se = OS_GameAchievementManager.instance.getUnit(force.enemyUnitType.ToString());
					// The coin amount is indexed by the enemy's overallLevel in that unit's coins
					// table.
					int cnt = (int)se.coins[force.overallLevel];					
					coin.cnt = cnt;
					coin.transform.position = pos;
				} else {
					itemDrop.transform.position = pos;
				}
			}
		}
	}
	
	public void genPickup(Vector3 pos, OS_BreakableProp prop) {
		if(OS_ForcesController.instance.commander == null) {
			return;
		}
		
		string picked = getPickupGenIndex();
		if(picked != null) {
			GameObject itemDrop = genPickup(picked);			
			OS_ItemCoin coin = itemDrop.GetComponent<OS_ItemCoin>();
			if(coin != null) {
				coin.cnt = 1;
				itemDrop.transform.position = pos;			
			} else {
				itemDrop.transform.position = pos;
			}			
		}
	}
	
	private GameObject genPickup(string picked) {
		PickeUpInfo pu = pickupTable[picked] as PickeUpInfo;
		GameObject go = ObjectPoolController.Instantiate(pu.prefab.gameObject);      
		go.transform.parent = pu.parent;
		return go;
	} 
	
    private string getPickupGenIndex() {
		List<int> found = new List<int>();
		
		// One roll between 0 and 1 is compared against every pickup; for example, a rate of 0.1
		// fails on a roll of 0.3, but below the life threshold 0.1 × 5 = 0.5 passes.
		float passed = Random.value;
        for(int i=0; i<pickups.Length; i++) {
			if(pickups[i].higherChanceWhenLifeBelow > OS_ForcesController.instance.commander.lifeInPercent()) {
				// 체력이 주어진 기준보다 낮으면, chance 를 올리고, 다시 계산함
				print("applying higher chance:" + pickups[i].key + "," + pickups[i].genRate + "," + (pickups[i].genRate * 3) + "," + passed);
				// Zeroing the threshold makes the boost a one-time event for this pickup.
				pickups[i].higherChanceWhenLifeBelow = 0;
				if((pickups[i].genRate * 5f) > passed) {
					found.Add(i);
				}
			} else if(pickups[i].higherChanceWhenCPBelow > OS_ForcesController.instance.commander.cpInPercent()) {
				// 주어진 cp보다 낮으면, chance 를 올리고 다시 계산함
				print("applying higher chance:" + pickups[i].key);
				pickups[i].higherChanceWhenCPBelow = 0;
				if((pickups[i].genRate * 4f) > passed) {
					found.Add(i);
				}
			} else if(pickups[i].genRate > passed) {
				found.Add(i);
			}
        }
		
		if(found.Count > 0) {
			// One of the pickups that passed is picked uniformly; null means no drop.
			return pickups[found[(int)Random.Range(0, found.Count)]].key;
		}
		
		return null;
    }
}
