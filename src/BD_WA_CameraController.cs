/*
 * Shakes a child camera on hit events, subscribing in OnEnable and unsubscribing in OnDisable. An
 * ally hit gives a long, strong shake (0.8 at 1.0 per axis), and an enemy hit gives a short, light
 * one (0.2 at 0.12).
 */
using UnityEngine;

public class BD_WA_CameraController : MonoBehaviour {
	private BRANELOR_Shakable shakable;

    public void Start()
    {
		shakable = GetComponentInChildren<BRANELOR_Shakable>();
    }

	public void OnEnable(){
		BDGameController.OnHitEnemy += BDGameController_OnHitEnemy;
		BDGameController.OnHitAlly += BDGameController_OnHitAlly;		
	}

	void BDGameController_OnHitAlly (BD_WA_Hole arg1, int arg2, int arg3)
	{
		// Any running shake is cancelled before the new one starts.
		shakable.cancel();
		shakable.shakeCamera(0.8f, Vector3.one * 1f);
	}

	void BDGameController_OnHitEnemy (BD_WA_Hole arg1, int arg2, int arg3)
	{
		shakable.cancel();
		shakable.shakeCamera(0.2f, Vector3.one * 0.12f);
	}

	public void OnDisable(){
		BDGameController.OnHitEnemy -= BDGameController_OnHitEnemy;
		BDGameController.OnHitAlly -= BDGameController_OnHitAlly;			
	}
	
	// Update is called once per frame
	private void Update () {
		
	}
	

}
