/*
 * Receives named title-animation events and plays a sound for each; the logo end and every bullet
 * hole also shake rootPanel with HOTween, using the inspector duration and amount.
 */
using UnityEngine;
using Holoville.HOTween;

public class OS_PanelTitleAnimationListener : MonoBehaviour {

	public GameObject rootPanel;
	public float duration;
	public Vector3 amount;
	
	private bool isShakingCamera;
	
	public void onEventTitleLogoBegin() {
		AudioController.Play("sfx_title_loading_panel");	
	}
	
	public void onEventTitleLogoEnd() {
		AudioController.Play("sfx_title_logo_end");	
		shakeCamera(duration, amount);
	}
	
	public void onEventBulletHole_01() {
		AudioController.Play("sfx_title_bullet_hole");	
		shakeCamera(duration, amount);
	}
	
	public void onEventBulletHole_02() {
		AudioController.Play("sfx_title_bullet_hole");			
		shakeCamera(duration, amount);
	}
	
	public void onEventBulletHole_03() {
		AudioController.Play("sfx_title_bullet_hole");	
		shakeCamera(duration, amount);
	}	
	
	public void shakeCamera(float duration, Vector3 amount) {
		// While a shake is running, a new one is refused, so overlapping events do not stack
		// shakes.
		if(isShakingCamera) {
			return;
		}		
		
		HOTween.Shake(rootPanel.transform, duration, new TweenParms().Prop("localPosition", amount).OnComplete(OnDidShakeCamera), 5, 0.12f);
		
		isShakingCamera = true;
	}
	
	private void OnDidShakeCamera() {
		isShakingCamera = false;
		
		// Puts the panel back at a local position of zero once the shake ends.
		rootPanel.transform.localPosition = Vector3.zero;
	}
}
