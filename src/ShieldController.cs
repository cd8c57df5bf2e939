using UnityEngine;

/// <summary>
/// Fades in from alpha 0 over 0.15 seconds, repeating for as long as the object exists.
/// </summary>
public class ShieldController : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		iTween.FadeFrom(gameObject, iTween.Hash("alpha", 0, "time", 0.15, "looptype", "loop"));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
