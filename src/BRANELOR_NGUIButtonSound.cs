/*
 * Plays the UI sound at the "SFX" category volume.
 */
using UnityEngine;

public class BRANELOR_NGUIButtonSound : UIPlaySound
{
	public BRANELOR_NGUIButtonSound()
	{
	}

	void Start()
	{
		// Read once at Start, so later changes to the category volume are not picked up.
		volume = AudioController.GetCategoryVolume("SFX");		
	}
}
