/*
 * Resets every OS_SpawnButton under this object at start, after each spawn and when allies are
 * destroyed. It listens to the static events only while enabled.
 */
using UnityEngine;
using System.Collections;

public class OS_SpawnGUIControl : MonoBehaviour {
	private void OnEnable ()
	{
		OS_SpawnButton.OnCharge += onCharge;
		OS_SpawnButton.OnSpawn += onSpawn;
		OS_ForcesController.onAlliesDestroyed += OnAlliesDestoryed;
	}
	
	private void OnDisable ()
	{
		OS_SpawnButton.OnCharge -= onCharge;
		OS_SpawnButton.OnSpawn -= onSpawn;
		OS_ForcesController.onAlliesDestroyed -= OnAlliesDestoryed;
	}
	
	void Start () 
	{
		StartCoroutine(resetBtns());
	}
	
	void onCharge(OS_SpawnButton btn)
	{
	}
	
	void onSpawn(OS_SpawnButton btn)
	{
		StartCoroutine(resetBtns());
	}
	

	
	IEnumerator resetBtns()
	{
		// Waits one frame, so the reset runs after the current event dispatch has finished.
		yield return 0;
		OS_SpawnButton[] btns = GetComponentsInChildren<OS_SpawnButton>();
		foreach (OS_SpawnButton aBtn in btns)
		{
			aBtn.reset();
		}
	}
	
	void OnAlliesDestoryed()
	{
		StartCoroutine(resetBtns());
	}
}
