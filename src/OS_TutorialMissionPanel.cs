/*
 * Plays the clear sound if one is set, triggers the clear animation, and cancels the message box
 * one second later.
 */
using UnityEngine;
using System.Collections;

public class OS_TutorialMissionPanel : MonoBehaviour {

	public string sfx_clear;

	public IEnumerator clear() {
		if(!sfx_clear.Equals(string.Empty)) {
			AudioController.Play(sfx_clear);
		}

		GetComponent<Animator>().SetTrigger("clear");
		yield return new WaitForSeconds(1);

		GetComponent<UIMCSMessageBox>().cancelDialog();
	}
}
