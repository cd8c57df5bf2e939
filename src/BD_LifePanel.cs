/*
 * Tracks lives as the number of child life indicators found at Start, and plays one indicator's
 * fall for each life lost.
 */
using UnityEngine;
using System.Collections;

public class BD_LifePanel : MonoBehaviour {
	public BD_LifeIndicator[] lifes;
	private int lifesCnt;

	public int life{get{return lifesCnt;}}

	public bool isGameOver{get{return lifesCnt == 0;}}

	// Use this for initialization
	void Start () {
		lifes = GetComponentsInChildren<BD_LifeIndicator>();
		lifesCnt = lifes.Length;
	}

	public IEnumerator coFall(){
		if(lifesCnt > 0){
			lifesCnt--;
			// Indicators fall from index 0 upward. With 3 lives, the first loss leaves a count of
			// 2 and drops index 3 - 2 - 1 = 0.
			lifes[lifes.Length-lifesCnt-1].fall();
			yield return new WaitForSeconds(.5f);
		}
	}
}
