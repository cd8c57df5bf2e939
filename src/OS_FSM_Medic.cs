/*
 * Moves a healer toward the ally that most needs healing. While the unit is on camera,
 * State_Follow asks getHealTarget for a target. It pushes State_Hunt when it finds one and the
 * follower can battle. State_Hunt keeps the follower moving toward that ally. It pops when the
 * ally no longer needs healing or is inactive, or when the unit cannot battle or is off camera.
 */
using UnityEngine;
using System.Collections;

// currently only used for the allianced.... so no side, no check for the opponent side
public class OS_FSM_Medic : OS_StackFSM 
{
    public enum STATE
    {
		following,
		hunting,
    }

    public STATE state;
    public OS_Follower follower;

    Transform alliesContainer;

	float distanceToCommander;
	float bestHC;
	float currentHC;
	float currentDist;

	/// <summary>
	/// The OS_LifeMover of the current heal target, set by getHealTarget and cleared along with it
	/// once healing is no longer needed.
	/// </summary>
	public OS_LifeMover _huntingTarget;

	// Use this for initialization
	void Start () {
		// if the parents are affiliated, opponents are enemyContainer
        alliesContainer = (follower.forceSide == OS_Follower.FORCE_SIDE.ally) ? OS_GameController.instance.alliesContainer : OS_GameController.instance.enemyContainer;
        StartCoroutine(StartFSM(State_Follow));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator State_Follow()
    {
        state = STATE.following;
        while (true)
        {
			if ( OS_GameCameraController.instance.isVisible(transform.position + new Vector3(0f, visible_offset_y, 0f)))
            {
                if ( HuntingTarget == null )
                {
                    HuntingTarget = getHealTarget();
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
			// Clearing HuntingTarget here makes the check below pop the state on this same frame.
			if ( _huntingTarget != null )
			{				
				if ( ! _huntingTarget.needGetHealed() )
				{				
					_huntingTarget = null;
					HuntingTarget = null;
				}
				// need to change hunting target
			}

			if ( HuntingTarget == null || ! HuntingTarget.gameObject.activeInHierarchy || !follower.canBattle() || !OS_GameCameraController.instance.isVisible(transform.position + new Vector3(0f, visible_offset_y, 0f)))
			{
				HuntingTarget = null;
				popState ();
				yield break;
			}
			follower.TargetPosition = this.HuntingTarget.position;
			yield return null;
		}
    }

    /// <summary>
    /// Looks at active allies other than itself that report needGetHealed. Among those within sight
    /// distance, compared squared, it picks the one with the highest getHealChance; the first one
    /// seen wins a tie. Returns null and leaves _huntingTarget unchanged when none qualifies.
    /// </summary>
    Transform getHealTarget()
    {
		currentHC = 0;
        bestHC = float.NegativeInfinity;
        Transform candidateTarget = null;

       
		foreach ( Transform target in alliesContainer )
		{
			OS_LifeMover tgLftMvr = target.GetComponent<OS_LifeMover>();
			if ( target.gameObject.activeSelf && target != transform && tgLftMvr.needGetHealed() ) 
			{
				currentDist = (target.position - transform.position).sqrMagnitude;
				currentHC = target.GetComponent<OS_LifeMover>().getHealChance();
				// select target with highest health chance
				if ( currentDist < follower.sightDistance * follower.sightDistance && currentHC > bestHC )
				{
					bestHC = currentHC;
					candidateTarget = target;
				}
			}
		}

		if ( candidateTarget != null )
		{
			_huntingTarget = candidateTarget.GetComponent<OS_LifeMover>();
		}
		
		return candidateTarget;
    }
}
