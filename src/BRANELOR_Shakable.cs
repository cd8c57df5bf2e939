/*
 * Shakes this transform's local position with HOTween and ignores a second request made during a
 * shake. Completion or cancel() clears the flag and returns the transform to the local origin.
 */
using UnityEngine;
using Holoville.HOTween.Core;
using Holoville.HOTween;

public class BRANELOR_Shakable : MonoBehaviour {
	
	bool isShakingCamera = false;
	
	
	public void shakeCamera(float duration, Vector3 amount) {
		if (isShakingCamera)
			return;
		HOTween.Shake(transform, duration, 
			new TweenParms().Prop("localPosition", amount)
			.OnComplete(OnDidShakeCamera),
			5, 0.12f
		);
		
		isShakingCamera = true;
	}
	
	void OnDidShakeCamera() {
		isShakingCamera = false;
		transform.localPosition = Vector3.zero;
	}
	
	public void cancel() {
		OnDidShakeCamera();
	}
}
