/*
 * Base for collectable items: it fires the animator's initialTrigger on Start and on pool
 * reactivation, and take does nothing unless a subclass overrides it.
 */
using UnityEngine;

public class OS_Pickup : MonoBehaviour {
	
	public Animator spriteAnimator;
	public string initialTrigger;
	public string sfx_pickup;
	
	private void OnPoolableObjectActivated() {
		spriteAnimator.SetTrigger(initialTrigger);		
	}
	
	public virtual void Start() {
		if(spriteAnimator != null) {
			spriteAnimator.SetTrigger(initialTrigger);
		}	
	}
	
	public virtual void take(OS_LifeMover host) {
		
	}
}
