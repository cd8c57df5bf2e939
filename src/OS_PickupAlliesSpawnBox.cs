/*
 * On its first take, the pickup opens, plays its pickup and voice sounds, disables its collider
 * and spawns one ally of a type chosen at random from units; it goes back to the pool once it is
 * out of camera view.
 */
using UnityEngine;
using System.Collections.Generic;

public class OS_PickupAlliesSpawnBox : OS_Pickup {
	public BoxCollider2D collider_box;
	public string sfx_released_voice;
	
	public bool taken;
	
	public List<OS_LifeMover.UNIT_TYPE> units;
	
	public void setUnits(List<OS_LifeMover.UNIT_TYPE> m) {
		// Copies the list, so later changes to the caller's list do not reach the box.
		units = new List<OS_LifeMover.UNIT_TYPE>();
		foreach(OS_LifeMover.UNIT_TYPE u in m) {
			units.Add(u);
		}
	}
	
	public override void Start () {
		base.Start();
		
		collider_box.enabled = true;
		
		taken = false;
	}
	
	void Update () {
		if(OS_GameCameraController.instance.isOutOfCamera(transform)) {
			ObjectPoolController.Destroy(gameObject);
		}	
	}
	
	public override void take(OS_LifeMover host) {
		if(!taken) {
			taken = true;
			spriteAnimator.SetTrigger("open");
			AudioController.Play(sfx_pickup);
			AudioController.Play(sfx_released_voice);
			collider_box.enabled = false;
			OS_SpawnManager.instance.doAllyExtraSpawn(units[(int)Random.Range(0, units.Count)], true, transform.position);
		}	
	}
}
