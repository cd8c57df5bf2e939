/*
 * Animates a star gain: counts the label from 0 up to delta over one second with a looping sound,
 * then plays a finishing sound.
 */
using UnityEngine;
using System.Collections;

public class BD_EarnStarWindow : MonoBehaviour {

	public UILabel lblStarDeltaCnt;



	int delta = 0;
	public void setDelta(int delta)
	{
		this.delta = delta;
		StartCoroutine(doAnimation());
	}


	IEnumerator doAnimation()
	{
		// Waits one frame before starting the sound and the tween.
		yield return null;
		AudioController.Play("sfx_money_count_lp");

		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", delta, "time", 1.0F,  "onupdate", "OnTweenStar"));
		yield return new WaitForSeconds(1f);
		AudioController.Stop("sfx_money_count_lp");
		AudioController.Play("sfx_money_count_done");

	}

	/// <summary>
	/// Called by iTween with each interpolated value; "+{0:00}" rounds it, so 7.4 shows "+07".
	/// </summary>
	void OnTweenStar(float amount)
	{
		AudioController.Play("fx_home_button_click");
		lblStarDeltaCnt.text = string.Format ("+{0:00}", amount);
	}
}
