/*
 * Every half second after a one-second delay, destroys children outside the game camera's view;
 * children with OS_StackFSM are spared while in a boss group, and when removed they are first
 * reported to OS_ForcesController.
 */
using UnityEngine;

public class OS_OutOfBoundsEnemyDestroyer : MonoBehaviour {
	void Start () {
		InvokeRepeating("eliminate", 1f, .5f);
	}
	
	private void eliminate() {
		for(int i=transform.childCount - 1; i>=0; i--) {
			Transform t = transform.GetChild(i);
			OS_StackFSM fsm = t.GetComponent<OS_StackFSM>();
			if(fsm == null) {
				if(!OS_GameCameraController.instance.isVisible(t.position)) {
					Destroy(t.gameObject);
					continue;
				}
			} else {			
				if(!fsm.isInBossGroup && !OS_GameCameraController.instance.isVisible(t.position + new Vector3(0, fsm.visible_offset_y, 0))) {
					OS_ForcesController.instance.onEnemyRemoved(t.GetComponent<OS_LifeMover>());
					Destroy(t.gameObject);					
				}
			}
		}
	}
}
