/*
 * Drives a tank unit each frame from the state of its OS_FSM_Marine. While following, it builds
 * steering from its leader, waypoints, the commander or wandering, and fires at any target the FSM
 * holds. While hunting, it either stands still to fire or circles the target while firing. The FSM
 * supplies the hunting target and its OS_LifeMover, and aggro events are passed back to the FSM.
 */
using UnityEngine;

public class OS_EnemyTank : OS_Follower
{
    public OS_FSM_Marine fsm;
	float	distanceToTarget;

	void Start()
	{
		base.Start();
		if ( waypoint != null )
		{
			// Begins at the last waypoint child index, so a waypoint root with three children
			// gives index 2.
			currentWayPointIndex = waypoint.childCount - 1;
		}
	}
	
	public override void doDrive()
	{
		switch(fsm.state)
		{
		case OS_FSM_Marine.STATE.following:
			StandStill = false;
			
			{
				// Only one source is used, in the order leader, waypoints, boss-group commander,
				// wander; the last two replace the steering instead of adding to it.
				if ( leader != null )
				{
					steering += followLeader();
				}
				else if ( waypoint != null )
				{
					steering += followWaypoint();
				}
				// add when commander combat mode
				else if ( fsm.isInBossGroup )
				{
					steering = chaseCommander();
				}
				else
				{
					// assemble, wander
					steering = wander();
				}
			}

			base.doDrive();
			
			if ( fsm.HuntingTarget != null )
			{
				// can attack air or target is not in the air
				if ( fsm.huntingTargetLifeMover == null 
				    || fsm.huntingTargetLifeMover.height_level == OS_LifeMover.HEIGHT_LEVEL.ground
				    || (fsm.huntingTargetLifeMover.height_level == OS_LifeMover.HEIGHT_LEVEL.air && canAttackAir)
				    )
				{
					Fire();					
				}
				
				// Both sides are squared, so with a fire range of 10 the target is dropped once it
				// is more than 10 units away, a squared distance over 100.
				if( (transform.position - fsm.HuntingTarget.position).sqrMagnitude > weapon.fireRange * weapon.fireRange  )
				{
					fsm.HuntingTarget = null;
					seizeFire();
				}
			}
			
			break;
			
		case OS_FSM_Marine.STATE.hunting:
			if (!canFireWhileMoving)
			{
				if ( fsm.HuntingTarget == null ) 
					break;	// impossible
				
				bool firing = false;
				// can attack air or target is not in the air
				if ( fsm.huntingTargetLifeMover == null 
				    || fsm.huntingTargetLifeMover.height_level == OS_LifeMover.HEIGHT_LEVEL.ground
				    || (fsm.huntingTargetLifeMover.height_level == OS_LifeMover.HEIGHT_LEVEL.air && canAttackAir)
				    )
				{
					// The distance is compared against the squared fire range; out of range or out
					// of reach, the unit moves apart from others and stops firing.
					if (distance < weapon.fireRange * weapon.fireRange)
					{
						StandStill = true;
						Fire();
						firing = true;
					}
				}
				
				if (!firing)
				{
					StandStill = false;
					steering += seperation();
					seizeFire();
				}
			}
			else
			{
				if ( fsm.HuntingTarget == null ) 
					break;	// impossible
				
				StandStill = false;
				// can attack air or target is not in the air
				if ( fsm.huntingTargetLifeMover == null 
				    || fsm.huntingTargetLifeMover.height_level == OS_LifeMover.HEIGHT_LEVEL.ground
				    || (fsm.huntingTargetLifeMover.height_level == OS_LifeMover.HEIGHT_LEVEL.air && canAttackAir)
				    )
				{
					if (distance < weapon.fireRange * weapon.fireRange)
					{
						// Aims at a point offset in the target's own frame by (0.4, 1, 0) times
						// 3.2, that is 1.28 sideways and 3.2 up, while evading the target.
						TargetPosition = fsm.HuntingTarget.transform.position + fsm.HuntingTarget.transform.rotation * new Vector3(0.4f,1f,0f) * 3.2f;
						steering += evade(fsm.huntingTargetLifeMover);
						Fire();
					}
				}
				
				steering += seperation();
			}

			base.doDrive();
			break;
		}
		
	}

	protected override void OnAggroUpdated(OS_LifeMover newAttacker)
	{
        fsm.OnAggroUpdated(newAttacker);
	}
}
