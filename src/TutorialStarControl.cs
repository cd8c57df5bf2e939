using UnityEngine;

public class TutorialStarControl : MonoBehaviour {

	public Transform stars;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Checked every frame. Once every star child is gone, the whole tutorial object is
		// removed.
		if(stars.childCount < 1){
			DestroyObject(gameObject);
		}
	}
}
