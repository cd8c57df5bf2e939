using UnityEngine;

/// <summary>
/// Scene controller of the agreement screens; shows a loading overlay while a page is prepared.
/// </summary>
public class EulaSceneController : MonoBehaviour {

	public static EulaSceneController instance;

	public GameObject loadingOverlay;

	void Awake() {
		instance = this;
		setLoading(false);
	}

	void OnDestroy() {
		if(instance == this) {
			instance = null;
		}
	}

	public void setLoading(bool loading) {
		if(loadingOverlay != null) {
			loadingOverlay.SetActive(loading);
		}
	}
}
