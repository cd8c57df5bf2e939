/*
 * Base component whose virtual onNeedUpdate does nothing unless a subclass overrides it.
 */
using UnityEngine;

public class MCSUIUpdatable : MonoBehaviour {

	public virtual void onNeedUpdate(){
	}
}
