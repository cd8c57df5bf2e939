/*
 * Every half second, starting one second after Start, destroys each child whose position the game
 * camera cannot see; a child carrying OS_FSM_Marine is tested at a point raised by its
 * visible_offset_y.
 */
using UnityEngine;

public class OS_OutOfBoundsDestroyer : MonoBehaviour {
	void Start () {
		InvokeRepeating("eliminate", 1f, .5f);
	}
	
	private void eliminate() {
		for(int i=transform.childCount - 1; i>=0; i--) {
			Transform t = transform.GetChild(i);
			OS_FSM_Marine fsm = t.GetComponent<OS_FSM_Marine>();
			if(fsm == null) {
				if(!OS_GameCameraController.instance.isVisible(t.position)) {
					Destroy(t.gameObject);
					continue;
				}
			} else {
				if(!OS_GameCameraController.instance.isVisible(t.position + new Vector3(0, fsm.visible_offset_y, 0))) {
					Destroy(t.gameObject);
					continue;
				}				
			}		
		}
	}
}
