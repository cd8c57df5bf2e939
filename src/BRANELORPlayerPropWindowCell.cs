using UnityEngine;

/// <summary>
/// One player prop (character, pet …) in the player prop window; tapping it makes it the prop in use.
/// </summary>
public class BRANELORPlayerPropWindowCell : MonoBehaviour {
	public GameProgressManager.PLAYER_PROP propType;
	public int propIndex;

	void OnClick() {
		if(KakaoLBManager.instance != null)
			KakaoLBManager.instance.StartCoroutine(KakaoLBManager.instance.coSelectPlayerProp(propType, propIndex, true));
	}
}
