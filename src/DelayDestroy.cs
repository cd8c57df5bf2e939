/*
 * Removes its game object a set number of seconds after it starts, then spawns an optional effect
 * where it stood.
 */
using UnityEngine;

public class DelayDestroy : MonoBehaviour {
	public float destroyTime;
	public GameObject destroyEffect;
	
	// Use this for initialization
	void Start () {
		Destroy(gameObject, destroyTime);
	}

	void OnDestroy() {
		if (!Application.isPlaying)
		{
			return;
		}
		if (destroyEffect != null) {
			// The effect copies the destroyed object's last position and rotation.
			Instantiate(destroyEffect, transform.position, transform.rotation);
		}
	}
}
