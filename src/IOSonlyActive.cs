using UnityEngine;

public class IOSonlyActive : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// This runs on every platform: the object is hidden as soon as it starts.
		this.gameObject.SetActive(false);
	}
}
