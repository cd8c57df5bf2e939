/*
 * Pickup whose sprite stays hidden until activate is called. It removes itself and raises
 * OnTutorialMoveTargetDisappear both when taken and when it leaves the camera view.
 */
using UnityEngine;

public class OS_TutorialMoveTarget : OS_Pickup {

	/// <summary>
	/// Set in Awake; the most recently awakened target overwrites it.
	/// </summary>
	public static OS_TutorialMoveTarget instnace;

	public static event System.Action<OS_TutorialMoveTarget> OnTutorialMoveTargetDisappear;

	public Transform sprite;

	public float cnt = 1;


	public void Awake() {
		instnace = this;
	}

	public override void Start() {
		base.Start();
		sprite.gameObject.SetActive(false);
	}

	public void activate() {
		sprite.gameObject.SetActive(true);
	}


	void Update() {
		if(OS_GameCameraController.instance.isOutOfCamera(transform)) {
			if(OnTutorialMoveTargetDisappear != null) {
				OnTutorialMoveTargetDisappear(this);
			}
			ObjectPoolController.Destroy(gameObject);
		}
	}

	/// <summary>
	/// Taking it plays the pickup sound, raises the event and removes the object.
	/// </summary>
	public override void take(OS_LifeMover host) {
        AudioController.Play(sfx_pickup);
		
		if(OnTutorialMoveTargetDisappear != null) {
			OnTutorialMoveTargetDisappear(this);
		}
		ObjectPoolController.Destroy(gameObject);
	}

}
