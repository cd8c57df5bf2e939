using UnityEngine;

public class UIMCS_LiveOnly : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Everything under this object is hidden on non-live builds.
		if(!GameProgressManager.GetInstance().isLivedVersion()){
			gameObject.SetActive(false);
		}
	}
}
