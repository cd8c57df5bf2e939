/*
 * Drives a follower's targeting as a stack of coroutine states that other units build on. While
 * the unit is on camera, State_Follow looks for a target each frame. It pushes State_Hunt when a
 * target exists and the follower can battle. State_Hunt moves the follower toward the target and
 * pops once the target is gone, battle is not possible, or the unit is off camera. Targets come
 * from aggro, the nearest opponent in sight, attack commands or aggro events. Air targets are
 * refused when the follower cannot attack air.
 */
using UnityEngine;
using System.Collections;


public class OS_FSM_Marine : OS_StackFSM 
{
    public enum STATE
    {
        idling,
		following,
		hunting,
        fireing,
    }

    public STATE state;

    public OS_Follower follower;

	/// <summary>
	/// When set, State_Follow ends on finding a target without pushing State_Hunt, so the target
	/// stays set for the unit to fire at while it keeps following.
	/// </summary>
	public bool doNotHuntTarget;

    protected Transform opponentContainer;

	float distanceToCommander;
	protected float smallestDistance = float.PositiveInfinity;
	protected float currentDist;

	/// <summary>
	/// Protected so that subclasses such as the sniper and air enemy reach it from their own
	/// OnEnable.
	/// </summary>
	protected void OnEnable()
	{
		OS_GameController.OnControlAttackTargetUpdated += onControlAttackTargetUpdated;
	}
	
	protected void OnDisable()
	{
		OS_GameController.OnControlAttackTargetUpdated -= onControlAttackTargetUpdated;
	}
	
	void onControlAttackTargetUpdated(Transform target)
	{
		if (follower.forceSide == OS_Follower.FORCE_SIDE.ally)
		{
			// filter out force
			OS_LifeMover opponent = target.GetComponent<OS_LifeMover> ();
			if ( opponent != null )
			{
				// A commanded air target is ignored by a unit that cannot attack air, and its
				// current target is kept.
				if (!follower.canAttackAir && opponent.height_level == OS_LifeMover.HEIGHT_LEVEL.air)
				{
					return;
				}
			}
			HuntingTarget = target;
		}
		// aggro will find the target if chosen target goes away
	}



	/// <summary>
	/// Starts idle with no target until Start builds the opponent container and launches
	/// State_Follow.
	/// </summary>
	void Awake()
	{
        state = STATE.idling;
        HuntingTarget = null;
	}

	// Use this for initialization
	void Start () {
		// if the parents are affiliated, opponents are enemyContainer
        opponentContainer = (follower.forceSide == OS_Follower.FORCE_SIDE.ally) ? OS_GameController.instance.enemyContainer : OS_GameController.instance.alliesContainer;
        StartCoroutine(StartFSM(State_Follow));
	}


    IEnumerator State_Idling()
    {
        state = STATE.idling;
        while (true)
        {
            yield return null;
        }
    }

    public virtual IEnumerator State_Follow()
    {
        state = STATE.following;
        while (true)
        {
			// The visibility point is raised by visible_offset_y; an off-camera unit neither picks
			// nor hunts targets.
			if ( OS_GameCameraController.instance.isVisible(transform.position + new Vector3(0f, visible_offset_y, 0f)))
            {
                if ( HuntingTarget == null )
                {
                    HuntingTarget = chooseAttackTarget();
                }
                
                if ( HuntingTarget != null && follower.canBattle() )
                {
					if (!doNotHuntTarget)
					{
						pushState(State_Hunt);
					}
                    yield break;
                }
            }
            
            yield return null;
        }
    }
    
    public virtual IEnumerator State_Hunt()
    {
        state = STATE.hunting;
		while( true ) 
		{
			if ( this.HuntingTarget == null || ! this.HuntingTarget.gameObject.activeInHierarchy || !follower.canBattle() || !OS_GameCameraController.instance.isVisible(transform.position + new Vector3(0f, visible_offset_y, 0f)))
			{
				this.HuntingTarget = null;
				popState ();
				yield break;
			}
			follower.TargetPosition = this.HuntingTarget.position;
			yield return null;
		}
    }

    /// <summary>
    /// Same two-pass choice as the air enemy: the highest-threat aggro target in sight, otherwise
    /// the nearest opponent within sight distance, skipping fliers when the follower cannot attack
    /// air.
    /// </summary>
    virtual protected Transform chooseAttackTarget()
    {
		
        float biggestThreat = float.NegativeInfinity;
        Transform choosenTarget = null;
		
        // stick to aggro target
        foreach( OS_Aggro aggro in follower.aggros.aggros)
        {
			if ( aggro.target != null && aggro.target.gameObject.activeInHierarchy )
			{
                // IF THERE'is VERY HIGH TREAT LEVEL OUT OF SIGHT.
		        if ( Vector3.Distance(aggro.target.transform.position, transform.position) < follower.sightDistance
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
	            currentDist = Vector3.Distance(target.position, transform.position);
	            if (currentDist < follower.sightDistance && currentDist < smallestDistance )
	            {
					if (!follower.canAttackAir)
					{
						OS_LifeMover opponent = target.GetComponent<OS_LifeMover> ();
						if (opponent != null && opponent.height_level == OS_LifeMover.HEIGHT_LEVEL.air)
						{
							continue;
						}
					}
	                smallestDistance = currentDist;
	                candidateHuntingTarget = target;
	            }
		}
		return candidateHuntingTarget;
    }

    /// <summary>
    /// Called from OS_EnemyTank.OnAggroUpdated. An attacker within sight becomes the target if
    /// there is none, or if shouldChangeAttackTarget prefers it over the current one.
    /// </summary>
    public void OnAggroUpdated( OS_LifeMover newAttacker)
    {
        if ( Vector3.Distance(newAttacker.transform.position, transform.position ) < follower.sightDistance )
        {
            if ( huntingTargetLifeMover != null )
            {
                if ( follower.aggros.shouldChangeAttackTarget(huntingTargetLifeMover, newAttacker ))
                {
                    HuntingTarget = newAttacker.transform;
                }
            }
            else
            {
                HuntingTarget = newAttacker.transform;
            }
        }
    }
}
