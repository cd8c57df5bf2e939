/*
 * Shows the name and hit points of whichever enemy OS_ControlInput reports as the current target.
 * The event handler stores that enemy and opens the panel. Update refreshes the figures each frame
 * while the enemy stays active in the hierarchy. On the first frame the enemy is missing or
 * inactive, Update runs coShowDestroyed once to hide the panel.
 */
using UnityEngine;
using System.Collections;

public class OS_EnemyStatPanel : MonoBehaviour {

	public UISlider hpbar;
	public UISprite face;
	public UILabel hpLabel;
	public UILabel lblUnitName;
	public UIPanel panelContents;
	OS_Follower enemy;
	bool	isDestroyed = false;

	void OnEnable()
	{
		OS_ControlInput.OnTargetEnemyUpdated += onTargetEnemyUpdated;
	}

	void OnDisable()
	{
		OS_ControlInput.OnTargetEnemyUpdated -= onTargetEnemyUpdated;
	}

	// Use this for initialization
	void Start () {
		panelContents.gameObject.SetActive(false);
	}

	void onTargetEnemyUpdated(OS_Follower e)
	{
		if ( e != null)
		{
			// cancel the display of distroyed
			StopCoroutine("coShowDestroyed");

			enemy = e;
			panelContents.gameObject.SetActive(true);
			lblUnitName.text = enemy.ua.unit_name;
			displayStat();
			// Clearing the flag lets the panel be hidden again when this newly chosen enemy later
			// disappears.
			isDestroyed = false;
		}
	}

	// Update is called once per frame
	void Update () {
		if ( enemy != null && enemy.gameObject.activeInHierarchy ) {
			displayStat();
		}
		else if ( !isDestroyed)
		{
			isDestroyed = true;
			StartCoroutine("coShowDestroyed");
		}
	}

	void displayStat()
	{
		// {0:0} rounds life to a whole number and {1:#} prints the maximum without decimals, so a
		// life of 37.6 out of 120 shows as 38[FFFF00]/120.
		hpLabel.text = string.Format("{0:0}[FFFF00]/{1:#}", enemy.life, enemy.maxLife);
		hpbar.value = enemy.life / enemy.maxLife;
	}
	
	IEnumerator coShowDestroyed()
	{
		panelContents.gameObject.SetActive(false);
		yield return null;
	}
}
