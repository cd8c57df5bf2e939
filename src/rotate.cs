using UnityEngine;

public class rotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// 30 degrees per frame about Y, so speed depends on frame rate. At 60 fps that is 1800
		// degrees per second.
		transform.Rotate(new Vector3(0,30.0f,0));
	}
}
