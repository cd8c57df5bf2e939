using UnityEngine;

/// <summary>
/// Plays sounds for star animation events, and a short camera shake on impact.
/// </summary>
public class UIMCSStarPanel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnStarAnimationDone(){
		AudioController.Play("sfx_clear_star_impact");
		// Needs a BRANELOR_Shakable in a parent object.
		NGUITools.FindInParents<BRANELOR_Shakable>(gameObject).shakeCamera(0.12f, Vector3.one * 5);
	}
	
	void OnStarAnimationStartShort(){
		AudioController.Play("sfx_star_moving");
	}
	
	void OnStarAnimationStartLong(){
		AudioController.Play("sfx_star_moving");
	}
	
}
