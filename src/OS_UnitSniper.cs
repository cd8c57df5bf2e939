/*
 * Drives a sniper follower each tick from its marine state machine. In following it moves by
 * leader, waypoint, commander or wander; in hunting it flees, fires or spreads apart by range and
 * target height; in firing it holds position. Each branch sets steering and the StandStill and
 * LockSteering flags before base.doDrive applies them, and aggro changes go to the same state
 * machine.
 */
using UnityEngine;

using Cutscene;
using com.ootii.Cameras;

public class OS_UnitSniper : OS_Follower {

	public OS_FSM_Marine fsm;

	private float distanceToTarget;

	// Use this for initialization
	void Start () {	
        base.Start();
	}

    public override void doDrive()
    {
        switch (fsm.state)
        {
            case OS_FSM_Marine.STATE.following:

                StandStill = false;
                LockSteering = false;
                // Leader beats waypoint, which beats the boss-group chase and wander; the last two
                // overwrite steering instead of adding to it.
                if (leader != null)
                {
                    steering += followLeader();
                }
                else if (waypoint != null)
                {
                    steering += followWaypoint();
                }
                else if (fsm.isInBossGroup)
                {
                    steering = chaseCommander();
                }
                else
                {
                    steering = wander();
                }
                weapon.seizeFire();
                base.doDrive();
                break;

            case OS_FSM_Marine.STATE.hunting:

                if (!canFireWhileMoving)
                {
                    // With no target this returns without resetting the flags below or calling
                    // base.doDrive this tick.
                    if (fsm.HuntingTarget == null)
                        break;

                    // Both thresholds are squared, so with fleeDistance 3 the unit flees while
                    // distance is under 9.
                    if (distance < seekInfo.fleeDistance * seekInfo.fleeDistance)
                    {
                        steering += flee(fsm.HuntingTarget.position);
                        seizeFire();
                    }
                    else if( (fsm.huntingTargetLifeMover == null || fsm.huntingTargetLifeMover.height_level == OS_LifeMover.HEIGHT_LEVEL.ground 
                        || (fsm.huntingTargetLifeMover.height_level == OS_LifeMover.HEIGHT_LEVEL.air && this.canAttackAir) )
                        && distance < weapon.fireRange * weapon.fireRange)
                    {
                        // Reached only when the target has no life mover, is on the ground, or is
                        // in the air and this unit can attack air, and is inside the squared fire
                        // range.
                        Fire();
                        base.doDrive();
                    }
                    else
                    {
                        steering += seperation();
                        seizeFire();
                        base.doDrive();
                    }

                }
                else
                {
                    // Units that can fire while moving skip the range checks and the null-target
                    // check, and always keep separating.
                    if(fsm.huntingTargetLifeMover == null || fsm.huntingTargetLifeMover.height_level == OS_LifeMover.HEIGHT_LEVEL.ground 
                        || (fsm.huntingTargetLifeMover.height_level == OS_LifeMover.HEIGHT_LEVEL.air && this.canAttackAir) )
                        Fire();
                    steering += seperation();
                    base.doDrive();
                }

                LockSteering = false;
                StandStill = false;
                break;

            case OS_FSM_Marine.STATE.fireing:

                if (!canFireWhileMoving)
                {
                    if (fsm.HuntingTarget == null)
                        break;

                    // Standing still with steering locked keeps the unit in place while it fires.
                    StandStill = true;
                    LockSteering = true;
                    base.doDrive();
                }
                else
                {
                    base.doDrive();
                }
                break;
        }

    }

    protected override void OnAggroUpdated(OS_LifeMover newAttacker)
    {
        fsm.OnAggroUpdated(newAttacker);
    }

}
