/*
 * Runs an air enemy's targeting as a stack of coroutine states. State_Follow waits until the unit
 * is on camera, picks a target, and pushes State_Hunt when the follower can battle. State_Hunt
 * steers the follower toward that target and pops back once the target is lost, the unit cannot
 * battle, or it leaves the camera view. Targets come from the follower's aggro list, then the
 * nearest opponent in sight. Attack commands or aggro events can replace the target.
 */
using UnityEngine;
using System.Collections;


public class OS_FSM_EnemyAir : OS_StackFSM 
{
    public enum STATE
    {
        idling,
		following,
		hunting,
        evading,
		fireing,
    }

    public STATE state;

    public OS_Follower follower;

    Transform opponentContainer;

	float distanceToCommander;
	protected float smallestDistance = float.PositiveInfinity;
	protected float currentDist;

	protected void OnEnable()
	{
		OS_GameController.OnControlAttackTargetUpdated += onControlAttackTargetUpdated;
	}
	
	protected void OnDisable()
	{
		OS_GameController.OnControlAttackTargetUpdated -= onControlAttackTargetUpdated;
	}
	
	/// <summary>
	/// An allied unit takes the commanded target as is, without the air filter that
	/// chooseAttackTarget applies.
	/// </summary>
	void onControlAttackTargetUpdated(Transform target)
	{
		if (follower.forceSide == OS_Follower.FORCE_SIDE.ally)
		{
			HuntingTarget = target;
		}
		// aggro will find the target if chosen target goes away
	}


	void Awake()
	{
	}

	// Use this for initialization
	void Start () {
        opponentContainer = (follower.forceSide == OS_Follower.FORCE_SIDE.ally) ? OS_GameController.instance.enemyContainer : OS_GameController.instance.alliesContainer;
        StartCoroutine(StartFSM(State_Follow));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator State_Idling()
    {
        state = STATE.idling;
        while (true)
        {
            yield return null;
        }
    }

    IEnumerator State_Follow()
    {
        state = STATE.following;
        while (true)
        {
			// The visibility point is 2 units below the unit; nothing is chosen or hunted while
			// that point is off camera.
			if ( OS_GameCameraController.instance.isVisible(transform.position - new Vector3(0f, 2f, 0f) ))
			{
				if ( HuntingTarget == null )
				{
					HuntingTarget = chooseAttackTarget();
				}
				
				if ( HuntingTarget != null && follower.canBattle() )
				{
					pushState(State_Hunt);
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
			if ( this.HuntingTarget == null || ! this.HuntingTarget.gameObject.activeInHierarchy || !follower.canBattle() || !OS_GameCameraController.instance.isVisible(transform.position - new Vector3(0f, 2f, 0f)))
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
    /// Takes the highest-threat active aggro target within sight distance, the first listed winning
    /// ties. Failing that, it scans opponentContainer for the nearest unit inside sight distance,
    /// skipping air units when the follower cannot attack air. With sight 10 and opponents at 4 and
    /// 6 units, where the one at 4 flies, the one at 6 is chosen. Returns null if nothing
    /// qualifies.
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
	            // Unlike the commander's search, this one uses true distances, so sightDistance is
	            // compared directly without squaring.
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
    /// An attacker outside sight distance is ignored. Otherwise the attacker replaces the current
    /// target when there is none, or when the aggro list's shouldChangeAttackTarget approves the
    /// switch.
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
