/*
 * Plays a turkey sound for each enemy or ally hit the game controller raises, using sound names
 * set in the inspector. The handlers ignore the event arguments.
 */
using UnityEngine;

public class BD_TurkeySFXControl : MonoBehaviour {
	public string sfx_turkey_fly;
	public string sfx_turkey_roated;
	void OnEnable () {
		BDGameController.OnHitEnemy += HandleOnHitEnemy;
		BDGameController.OnHitAlly += HandleOnHitAlly;
	}
	void OnDisable () {
		BDGameController.OnHitEnemy -= HandleOnHitEnemy;
		BDGameController.OnHitAlly -= HandleOnHitAlly;
	}

	void HandleOnHitAlly (BD_WA_Hole arg1, int arg2, int arg3)
	{
		AudioController.Play(sfx_turkey_roated);
	}

	void HandleOnHitEnemy (BD_WA_Hole arg1, int arg2, int arg3)
	{
		AudioController.Play(sfx_turkey_fly);
	}

}
