using UnityEngine;

public class WeaponModelBehavior : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Runs only when five parent levels exist. The model moves under the "container" child of
		// its fifth ancestor and starts hidden.
		if(transform.parent.parent.parent.parent && transform.parent.parent.parent.parent.parent){
			transform.parent = transform.parent.parent.parent.parent.parent.Find("container");
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Removes the model when the weapon is unequipped.
	/// </summary>
	void unequipWeponModel(){
		Destroy(gameObject);
	}
}
