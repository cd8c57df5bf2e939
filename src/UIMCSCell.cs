/*
 * Base grid cell with an anchor widget and overridable photo hook.
 */
using UnityEngine;


public class UIMCSCell : MonoBehaviour {
	public UIWidget 	anchoredWidget;
	
	public virtual void loadPhoto() {}
}
