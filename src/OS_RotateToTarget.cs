/*
 * Each frame eases this object's z rotation toward the FSM's hunting target, using the atan2 angle
 * to the target and a lerp fraction of deltaTime times speed.
 */
using UnityEngine;

public class OS_RotateToTarget : MonoBehaviour {
	public OS_StackFSM fsm;
	public float speed;
	void Start () {
	
	}
	
	void Update () {
		if(fsm.HuntingTarget!=null) {
		transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0,0,Mathf.Atan2(-transform.position.y + fsm.HuntingTarget.position.y, -transform.position.x + fsm.HuntingTarget.position.x) * Mathf.Rad2Deg),Time.deltaTime * speed);
		}
	}
}
