/*
 * Plays idle, good-hit and busted animations on a set of animators together, skipping null
 * entries. Each handler first clears all four triggers, so a trigger still pending from an earlier
 * state cannot fire after the new one.
 */
using UnityEngine;

public class BD_MoleCharacter : MonoBehaviour {
	public Animator[] animators;


	public void onReady(){
		print("onReady"+gameObject.name);
		resetTrigger();
		foreach(var animator in animators){
			if(animator != null){
				print(animator.gameObject.name);
				animator.SetTrigger("idle");
			}
		}
	}
	public void onHitGood(){
		print("onHitGood"+gameObject.name);
		resetTrigger();
		foreach(var animator in animators){
			if(animator != null){
				print(animator.gameObject.name);
				animator.SetTrigger("hit_good");
			}
		}
	}
	public void onHitBad(){
		print("onHitBad"+gameObject.name);
		resetTrigger();
		foreach(var animator in animators){
			if(animator != null){
				animator.SetTrigger("busted");
			}
		}
	}

	public void resetTrigger(){
		foreach(var animator in animators){
			if(animator != null){
				animator.ResetTrigger("idle");
				animator.ResetTrigger("hit_good");
				animator.ResetTrigger("busted");
				animator.ResetTrigger("hit_bad");

			}
		}
	}
}
