/*
 * Auto-spawns units while auto battle is on, using the toggle event from OS_AutoBattleBtn. Every
 * 0.8 seconds, if a commander exists, it may press one spawn button: the ready button with the
 * highest priority.
 */
using UnityEngine;

public class OS_AutoControlSpawnBtn : MonoBehaviour {

	public OS_SpawnButton[] btns;

	// Use this for initialization
	void Start () {
		btns = transform.GetComponentsInChildren<OS_SpawnButton>();
	}
	
	bool autoSpawn = false;

	void HandleOnAutoControlModeUpdated (bool auto)
	{
		autoSpawn = auto;
	}

	float elapsed = 0;
	float checkInterval = 0.8f;
	public void OnEnable(){
		OS_AutoBattleBtn.OnAutoControlModeUpdated += HandleOnAutoControlModeUpdated;
	}

	public void OnDisable(){
		OS_AutoBattleBtn.OnAutoControlModeUpdated -= HandleOnAutoControlModeUpdated;
	}

	// Update is called once per frame
	void Update () {
		if( autoSpawn ){
			elapsed += Time.deltaTime;
			
			if( elapsed > checkInterval ){
				
				if( OS_ForcesController.instance.commander != null ){
					float rnd = 1f;
					// The spawn chance rises as the commander's life falls, with a floor of 0.5. A
					// lifeInPercent of 0.8 gives 0.5, and 0.2 gives 0.8.
					rnd = Mathf.Max(0.5f,1f - OS_ForcesController.instance.commander.lifeInPercent());
					if( UnityEngine.Random.value < rnd ){
						// Selection starts from the first button whatever its state. A later
						// button replaces it only if it is ready and has strictly higher priority,
						// so ties keep the earlier one.
						OS_SpawnButton btnSel = btns[0];
						// pick one available unit with high prority
						foreach( OS_SpawnButton btnCheck in btns ){
							if ( btnSel.autoSpawnPriority < btnCheck.autoSpawnPriority &&
							    btnCheck.state == OS_SpawnButton.STATE.ready ){
								btnSel = btnCheck;
							}
						}
						btnSel.onClickSpawn();
					}
				}
				
				elapsed = 0;
			}
		}		
	}
}
