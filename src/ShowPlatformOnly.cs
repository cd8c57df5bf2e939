/*
 * At start, deactivates its object when activePlatform is "ios"; any other value leaves it active.
 */
using UnityEngine;

public class ShowPlatformOnly : MonoBehaviour {
	public string activePlatform;
	// Use this for initialization
	void Start () {
		if(activePlatform == "ios"){
			gameObject.SetActive(false);
		}else if (activePlatform=="android"){
		}
	}
}
