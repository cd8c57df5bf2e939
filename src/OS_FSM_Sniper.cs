/*
 * Interrupts hunting with a timed lock. onNeedLockRation sets a lock and a duration. State_Hunt
 * pushes State_Firing when it sees the lock with a target. State_Firing counts the duration down
 * by frame time, then clears the lock and pops. The visibility point lies 2 units below the unit
 * instead of at the marine's offset.
 */
using UnityEngine;
using System.Collections;


// upper flyer
public class OS_FSM_Sniper : OS_FSM_Marine 
{
	void OnEnable()
	{
		base.OnEnable();
	}

	void OnDisable()
	{
		base.OnDisable();
	}


	// upoer flier 
	float firing_lock_rotation_timer = 0f;
	bool lockRotation = false;
	public void onNeedLockRation(float n)
	{
		lockRotation = true;
		firing_lock_rotation_timer = n;
	}

	
	public override IEnumerator State_Hunt()
	{
		state = OS_FSM_Marine.STATE.hunting;
		while( true ) 
		{
			if ( this.HuntingTarget != null && lockRotation )
			{
				pushState(State_Firing);
				yield break;	// let's fire
			}
			
			if ( this.HuntingTarget == null || ! this.HuntingTarget.gameObject.activeInHierarchy || !follower.canBattle() || !OS_GameCameraController.instance.isVisible(transform.position - new Vector3(0f, 2f, 0f) ))
			{
				this.HuntingTarget = null;
				popState ();
				yield break;
			}
			if ( this.HuntingTarget != null )
			{
				follower.TargetPosition = this.HuntingTarget.position;
			}
			yield return null;
		}
	}
	
	IEnumerator State_Firing()
	{
		state = OS_FSM_Marine.STATE.fireing;
		
		while ( true )
		{
			firing_lock_rotation_timer -= Time.deltaTime;
			if ( firing_lock_rotation_timer <= 0f ) {
				lockRotation = false;
				popState ();
				yield break;
			}
			
			yield return null;
		}
	}
}
