/*
 * One frame after Start, plays the regression sound if the player is flagged as regressed. It
 * clears the flag so the sound plays only once.
 */
using UnityEngine;
using System.Collections;

public class BD_WelcomeBackChar : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {
		yield return null;
		if(BD_PlayerData.instance.isRegressed ){
			print (">>isRegressed");
			BD_PlayerData.instance.isRegressed=false;
			AudioController.Play("sfx_regressed");

		}else{
			yield return new WaitForSeconds (1f);
		}

	}
}
