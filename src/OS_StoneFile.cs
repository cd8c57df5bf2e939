using UnityEngine;

public class OS_StoneFile : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		transform.localPosition = Vector3.zero;
		// Random offset of up to 0.3 on x and y, and a tilt between 60 and 120 degrees.
		transform.localPosition += new Vector3(Random.Range(-0.3f, 0.3f), 
			     							   Random.Range(-0.3f, 0.3f),
										0);
		transform.localRotation = Quaternion.Euler(new Vector3(0,0,90 + Random.Range(-30f, 30f)));

	}
	// Update is called once per frame
	void Update () {
	
	}
}
