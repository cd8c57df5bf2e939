using UnityEngine;

/// <summary>
/// An "ios" value hides the object on any platform but iOS; any other value leaves it shown.
/// </summary>
public class ShowPlatformOnly : MonoBehaviour {
	public string activePlatform;
	// Use this for initialization
	void Start () {
		if(activePlatform == "ios" && Application.platform != RuntimePlatform.IPhonePlayer){
			gameObject.SetActive(false);
		}else if (activePlatform=="android"){
		}
	}
}
