using UnityEngine;

/// <summary>
/// Removes this object in live mode, so it exists only in dev builds.
/// </summary>
public class ShowOnlyDEVmode : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(BRANELORServerUtil.isLiveMode()){
			GameObject.Destroy(gameObject);
		}
	}
}
