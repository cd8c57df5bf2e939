/*
 * Runs a commander unit's behaviour as a stack of coroutine states chosen by its control mode. It
 * starts in State_Moving, which pushes hunting, idling or pickup collecting, and each pushed state
 * pops itself when its condition ends. Attack and move commands from OS_GameController set or
 * clear HuntingTarget and forceTageted, which marks a target that came from a command rather than
 * from automatic selection. Targets come from the aggro list first and otherwise from the nearest
 * opponent in sight.
 */
using UnityEngine;
using System.Collections;



public class OS_FSM_Commander : OS_StackFSM 
{
    public enum STATE
    {
        idling,
        idle_hunting,
        moving,
        hunting,
		collecting_pickups,
    }
	public STATE state;
    public OS_Commander mover;

    /// <summary>
    /// True only while HuntingTarget came from an attack command; the idle and hunt states treat
    /// such a target differently and clear the flag whenever they drop the target.
    /// </summary>
    bool forceTageted;

    public Transform opponentContainer;

	public Transform collectingTarget;

	float distanceToCommander;
	/// <summary>
	/// Scratch values reset at the start of each search in chooseAttackTarget and getNearestPickup;
	/// both searches store squared distances in them.
	/// </summary>
	protected float smallestDistance = float.PositiveInfinity;
	protected float currentDist;

	void OnEnable()
	{
		OS_GameController.OnControlAttackTargetUpdated += onControlAttackTargetUpdated;
		OS_GameController.OnControlTargetPositionUpdated += onControlTargetPositionUpdated;
	}
	
	void OnDisable()
	{
		OS_GameController.OnControlAttackTargetUpdated -= onControlAttackTargetUpdated;
		OS_GameController.OnControlTargetPositionUpdated -= onControlTargetPositionUpdated;
	}

	void onControlAttackTargetUpdated(Transform target)
	{
		// Only allied commanders take commanded targets; an enemy commander keeps its own choice.
		if (mover.forceSide == OS_Mover.FORCE_SIDE.ally )
		{
			HuntingTarget = target;
			forceTageted = true;
		}
		// aggro will find the target if chosen target goes away
	}

	
	void onControlTargetPositionUpdated(Vector3 pos)
	{
		// Because forceTageted is cleared together with the target, State_Hunt then pops without
		// resetting TargetPosition to the unit's own spot.
		if (mover.forceSide == OS_Mover.FORCE_SIDE.ally || OS_ForcesController.instance.commander == this.mover ) 
		{
			HuntingTarget = null;
			forceTageted = false;
		}
	}


	// Use this for initialization
	void Start () {
		opponentContainer = (mover.forceSide == OS_Mover.FORCE_SIDE.ally) ? OS_GameController.instance.enemyContainer : OS_GameController.instance.alliesContainer;
		StartCoroutine(StartFSM(State_Moving));
	}

    IEnumerator State_Idling()
    {
        state = STATE.idling;
        while (true)
        {
            // Any movement ends idling, measured by the nav agent's speed when there is one and
            // otherwise by the mover's velocity; the target is dropped along with the state.
            if ( mover.navAgent != null ) {
                if ( mover.navAgent.currentSpeed > 0f)
                {
                    popState();
                    HuntingTarget = null;
                    forceTageted = false;
                    yield break;
                }
            } else {
                if (mover.Velocity.sqrMagnitude > 0f )
                {
                    popState();
                    HuntingTarget = null;
                    forceTageted = false;
                    yield break;
                }
            }

            if ( HuntingTarget == null )
            {
                HuntingTarget = chooseAttackTarget();
            }
            // A target found while idle is held in Idle_Hunting; an ai_leader with no target
            // leaves idling at once.
            if ( HuntingTarget != null )
            {
                pushState(Idle_Hunting);
                yield break;
            }
			if ( mover.control_mode == OS_Commander.CONTROL_MODE.ai_leader )
			{
				popState();
				yield break;
			}
            yield return null;
        }
    }

    IEnumerator Idle_Hunting()
    {
        state = STATE.idle_hunting;
        while (true)
        {
             if ( mover.navAgent != null ) {
                if ( mover.navAgent.currentSpeed > 0f)
                {
                    popState();
                    HuntingTarget = null;
                    forceTageted = false;
                    yield break;
                }
            } else {
                if (mover.Velocity.sqrMagnitude > 0f )
                {
                    popState();
                    HuntingTarget = null;
                    forceTageted = false;
                    yield break;
                }
            }

            if ( HuntingTarget == null || ! HuntingTarget.gameObject.activeInHierarchy )
            {
                HuntingTarget = null;
                forceTageted = false;
                popState();
                yield break;
            }

			// An ai_leader drops a target beyond sight distance and otherwise pops anyway, so only
			// the other modes stay in this state.
			if ( mover.control_mode == OS_Commander.CONTROL_MODE.ai_leader)
			{
				// hate too far away from move command position
				if( (HuntingTarget.position - transform.position).sqrMagnitude > mover.sightDistance * mover.sightDistance  )
				{
					HuntingTarget = null;
					forceTageted = false;
					popState();
					yield break;
				}
			}

			if ( mover.control_mode == OS_Commander.CONTROL_MODE.ai_leader)
			{
				popState();
				yield break;
			}

            // Only a commanded target makes an idle ready_to_command unit chase; a target picked
            // automatically is kept but not pursued.
            if ( mover.control_mode == OS_Commander.CONTROL_MODE.ready_to_command && HuntingTarget != null && forceTageted)
            {
                pushState(State_Hunt);
                yield break;
            }
           

            yield return null;
        }
    }

    IEnumerator State_Moving()
    {
        state = STATE.moving;
        while (true)
        {
			// Only AI modes pick targets on their own while moving; a ready_to_command unit hunts
			// only what a command has set.
			if ( mover.control_mode == OS_Commander.CONTROL_MODE.ai_leader ||  mover.control_mode == OS_Commander.CONTROL_MODE.ai_team_member )
			{
				if ( HuntingTarget == null )
				{
					HuntingTarget = chooseAttackTarget();
				}
			}

            if ( HuntingTarget != null )
            {
                pushState(State_Hunt);
                yield break;
            }
            
            // A stopped ready_to_command unit pushes State_Idling, whose own movement check pops
            // back here once it moves again.
            if ( mover.control_mode == OS_Commander.CONTROL_MODE.ready_to_command )
            {
                if ( mover.navAgent != null ) {
                    if ( mover.navAgent.currentSpeed <= 0f)
                    {
                        pushState(State_Idling);
                        yield break;
                    }
                } else {
                    if ( mover.Velocity.sqrMagnitude <= 0f )
                    {
                        pushState(State_Idling);
                        yield break;
                    }
                }
            }

			// when attack command in action, no collecting
			if ( mover.forceSide == OS_Mover.FORCE_SIDE.ally && mover.control_mode == OS_Commander.CONTROL_MODE.ai_leader
			    && collectingTarget == null )
			{
				// Pickups are sought only by an allied ai_leader, and only after the checks above
				// found nothing to hunt.
				collectingTarget = getNearestPickup();
			}
			if (collectingTarget != null)
			{
				pushState(State_CollectingPickups);
				yield break;
			}
            yield return null;
        }
    }
	
	
	IEnumerator State_CollectingPickups()
	{
		state = STATE.collecting_pickups;
		while (true)
		{
			if ( mover.control_mode != OS_Commander.CONTROL_MODE.ai_leader )
			{
				collectingTarget = null;
				popState();
				yield break;
			}
			
			// The pickup is given up when it is gone, inactive, or a spawn box already taken;
			// leaving ai_leader mode also ends the state.
			if ( collectingTarget == null || ! collectingTarget.gameObject.activeInHierarchy || (collectingTarget.GetComponent<OS_PickupAlliesSpawnBox>() != null && collectingTarget.GetComponent<OS_PickupAlliesSpawnBox>().taken ) )
			{
				collectingTarget = null;
				popState();
				yield break;
			}
			
			mover.TargetPosition = collectingTarget.position;
			
			yield return null;
		}
	}

    IEnumerator State_Hunt()
    {
        state = STATE.hunting;
        while (true)
        {

            if ( HuntingTarget == null || ! HuntingTarget.gameObject.activeInHierarchy)
            {
                HuntingTarget = null;
                // When a commanded target disappears, the unit is told to stay where it is instead
                // of continuing toward the old target's position.
                if ( forceTageted )
                {
                    forceTageted = false;
                    mover.TargetPosition = mover.transform.position;
                }
                popState();
                yield break;
            }
            
            if ( mover.control_mode == OS_Commander.CONTROL_MODE.ai_leader)
            {
                // hate too far away from move command position
                if( (HuntingTarget.position - transform.position).sqrMagnitude > mover.sightDistance * mover.sightDistance  )
                {
                    // Squared values are compared, so with a sight distance of 12 an ai_leader
                    // drops a target more than 12 units away, a squared distance over 144.
                    HuntingTarget = null;
                    forceTageted = false;
                    popState();
                    yield break;
                }
            }
            
            if ( mover.control_mode != OS_Commander.CONTROL_MODE.ai_leader || mover.control_mode != OS_Commander.CONTROL_MODE.ai_team_member)
            {
                // if AI mobility is not stopped by navAgent
                if ( mover.navAgent == null )
                {
                    // Units with a nav agent are not steered from here; the others are aimed at
                    // the target's current position each frame.
                    mover.TargetPosition = HuntingTarget.position;
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// Prefers the active aggro target with the highest threat strictly inside sight distance, the
    /// first listed winning a tie; with sight 15, threat 9 at 20 units loses to threat 5 at 8
    /// units. Without such an entry it returns the nearest child of opponentContainer within sight,
    /// or null.
    /// </summary>
    virtual protected Transform chooseAttackTarget()
    {
        float biggestThreat = float.NegativeInfinity;
        Transform choosenTarget = null;

        // stick to aggro target
        foreach( OS_Aggro aggro in mover.aggros.aggros)
        {
            if ( aggro.target != null && aggro.target.gameObject.activeInHierarchy )
			{
                // IF THERE'is VERY HIGH TREAT LEVEL OUT OF SIGHT.
		        if ( Vector3.Distance(aggro.target.transform.position, transform.position) < mover.sightDistance
                    && biggestThreat < aggro.threat
                    )
                {
                    biggestThreat = aggro.threat;
                    choosenTarget = aggro.target.transform;
                }
            }
        }
        if (choosenTarget != null )
        {
            return choosenTarget;
        }

        // find the nearest if not 
        currentDist = 0f;
		smallestDistance = float.PositiveInfinity;
		Transform candidateHuntingTarget = null;
		foreach ( Transform target in opponentContainer ) 
		{
			currentDist = (target.position - transform.position).sqrMagnitude;
			if ( currentDist < mover.sightDistance * mover.sightDistance && currentDist < smallestDistance )
			{
				smallestDistance = currentDist;
				candidateHuntingTarget = target;
			}
		}
        return candidateHuntingTarget;
    }
	
	/// <summary>
	/// Same nearest-in-sight search as the fallback in chooseAttackTarget, over the game
	/// controller's pickup container; returns null when no pickup lies within sight distance.
	/// </summary>
	virtual protected Transform getNearestPickup()
	{
		currentDist = 0f;
		smallestDistance = float.PositiveInfinity;
		Transform candidateHuntingTarget = null;
		foreach ( Transform target in OS_GameController.instance.pickupContainer ) 
		{
			{
				currentDist = (target.position - transform.position).sqrMagnitude;
				if ( currentDist < mover.sightDistance * mover.sightDistance && currentDist < smallestDistance )
				{
					smallestDistance = currentDist;
					candidateHuntingTarget = target;
				}
			}
		}
		return candidateHuntingTarget;
	}

	/// <summary>
	/// Does nothing, so aggro events never change a commander's target.
	/// </summary>
	public void OnAggroUpdated( OS_LifeMover newAttacker)
	{
	}

}
