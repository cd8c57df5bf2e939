/*
 * Extends the marine state machine so that a lock-rotation request interrupts hunting.
 * onNeedLockRation sets a lock and a duration. State_Hunt pushes State_Firing when it sees the
 * lock with a target. State_Firing counts the duration down by frame time, then clears the lock
 * and pops back.
 */
using UnityEngine;
using System.Collections;


public class OS_FSM_AirEnemy : OS_FSM_Marine 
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
		print ("onNeedLockRation");
		lockRotation = true;
		firing_lock_rotation_timer = n;
	}

	
	public override IEnumerator State_Hunt()
    {
        state = OS_FSM_Marine.STATE.hunting;
		while( true ) 
		{
			// This check runs before the validity test, so a locked unit enters firing even when
			// its target has just become inactive.
			if ( this.HuntingTarget != null && lockRotation )
			{
				print ("Hunting push firing");
				pushState(State_Firing);
				yield break;	// let's fire
			}
			
			if ( this.HuntingTarget == null || ! this.HuntingTarget.gameObject.activeInHierarchy || !follower.canBattle() || !OS_GameCameraController.instance.isVisible(transform.position + new Vector3(0f, visible_offset_y, 0f)))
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
