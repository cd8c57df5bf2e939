/*
 * Runs states as nested coroutines from a stack. StartFSM starts the top state, waits for it to
 * finish, runs whatever is on top next, and stops once the stack is empty. States hand over
 * control by pushing or popping. Setting HuntingTarget also caches that target's OS_LifeMover.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OS_StackFSM : MonoBehaviour {
    public delegate IEnumerator StateDelegator();

	public bool isInBossGroup;
	protected StateDelegator fsm;
	
	private Transform huntingTarget;
	public Transform HuntingTarget
	{
		get { return huntingTarget; }
		set 
		{
			huntingTarget = value;
			if (huntingTarget != null)
			{
				huntingTargetLifeMover = huntingTarget.GetComponent<OS_LifeMover>();
			}
			else
			{
				huntingTargetLifeMover = null;
			}
		}
	}
	//ref from huntingTarget
    public OS_LifeMover huntingTargetLifeMover;
	private Stack<StateDelegator> stack;
	public float visible_offset_y;
	
	public IEnumerator StartFSM(StateDelegator initialState) {
	    stack = new Stack<StateDelegator>();
	    pushState(initialState);
		
	    fsm = getCurrentState();
	    while (fsm != null) 
		{
	    	yield return StartCoroutine(fsm());
			fsm = getCurrentState();
	    }
	}
	
	public void popState() 
	{
	    // Throws on an empty stack. StartFSM must have created the stack first.
	    stack.Pop();
	}
	
	public void pushState(StateDelegator state) 
	{
		//don't allow stacking same consequential state
		if (getCurrentState() != state)
	    	stack.Push(state);
	}
	public StateDelegator getCurrentState()
	{
		return stack.Count > 0 ? stack.Peek() : null;
	}
}
