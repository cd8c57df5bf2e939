/*
 * Shows the remaining time and the enemy-hit score during a round. Before time-up, each frame
 * rebuilds the timer text from the controller's remaining time in a reused StringBuilder. After
 * the time-up event, the timer shows zero and hit updates stop.
 */
using UnityEngine;
using System.Text;

public class BD_UI_HUD : MonoBehaviour {
	public UIPanel pnlContents;
	public UILabel lblTime;
	public UILabel lblKillCnt;
	public Animator animKillCnt;
	private bool isGameOver;

	void OnEnable(){
		BDGameController.OnHitEnemy += BDGameController_OnHitEnemy;
		BDGameController.OnTimeUp += BDGameController_OnTimeUp;
	}

	void BDGameController_OnHitEnemy (BD_WA_Hole hole, int delta, int score)
	{
		if(!isGameOver){
			lblKillCnt.text = score.ToString();
			animKillCnt.SetTrigger("bounce");
		}
	}

	void OnDisable(){
		BDGameController.OnHitEnemy -= BDGameController_OnHitEnemy;
		BDGameController.OnTimeUp -= BDGameController_OnTimeUp;
	}

	void BDGameController_OnTimeUp ()
	{
		isGameOver = true;
	}

	private StringBuilder sTime;
	void Awake(){
		sTime = new StringBuilder();
	}
	// Use this for initialization
	void Start () {
		lblKillCnt.text = "0";
		// Update replaces this text on the first frame with the format below.
		lblTime.text = "00:00:000";
		isGameOver = false;

	}

	private float elapsed;
	private float remaining;

	// Update is called once per frame
	void Update () {
		if(!isGameOver){
			remaining = BDGameController.instance.timeRemaining;
			sTime.Length = 0;
			// Example: 75.25 seconds gives minutes 01, seconds 15 and fraction .25, so the label
			// reads 01:15.25. The dot comes from the #.00 format.
			sTime.AppendFormat("{0:00}:{1:00}{2:#.00}", (int)(remaining / 60f), (int)(remaining % 60f), remaining - Mathf.Floor(remaining));
			lblTime.text = sTime.ToString();
		}
		else{
			sTime.Length = 0;
			remaining = 0.0f;
			// With remaining at 0 this always reads 00:00.00.
			sTime.AppendFormat("{0:00}:{1:00}{2:#.00}", (int)(remaining / 60f), (int)(remaining % 60f), remaining - Mathf.Floor(remaining));
			lblTime.text = sTime.ToString();
		}
	}
}
