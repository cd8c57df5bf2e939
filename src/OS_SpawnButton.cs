/*
 * Drives one unit spawn button. Start looks up the unit's ability data and the player's owned
 * level by the alliesType name. While charging, Update keeps the radial fill and the frame in step
 * with the commander's cp. A click in the ready state raises the static OnSpawn event;
 * OS_SpawnManager spawns the unit and OS_SpawnGUIControl resets the buttons. The foreground then
 * blinks, and reset() returns the button to charging.
 */
using UnityEngine;
using System.Collections;

public class OS_SpawnButton : MonoBehaviour {
	public enum STATE {
		locked,
		charging,
		ready,
		spawning
	}
	public static System.Action<OS_SpawnButton> OnCharge;
	public static System.Action<OS_SpawnButton> OnSpawn;
	public Color chargingColor;
	public Color readyColor;
	public OS_LifeMover.UNIT_TYPE alliesType;
	public float autoSpawnPriority;
	public STATE state;
	public UISprite foreground;
	public UISprite background;
	public UISprite locked;
	public UILabel lblCnt;
	public UILabel lblPrice;
	public UISprite frameSprite;
	private OS_UA_Unit ua;
	private OS_PD_UnitLevel playerDataUserLevel;
	private float price;
	private float elapsed;
	private void Awake() {
		// frameSprite must be the foreground's first child, because toggleFrame swaps its sprite
		// between the on and off frames.
		frameSprite = foreground.transform.GetChild(0).GetComponent<UISprite>();
		foreground.fillDirection = UISprite.FillDirection.Radial360;
		foreground.invert = true;
		state = STATE.charging;
	}
	// Use this for initialization
	void Start () 
	{
		ua = OS_UnitAbilityManager.instance.getUnit(alliesType.ToString());
		playerDataUserLevel = OS_PlayerData.instance.getUnit(alliesType.ToString());
		foreground.spriteName = "u_" + ua.unit_id;
		background.spriteName = "u_" + ua.unit_id + "_b";
		price = OS_UnitAbilityManager.instance.getUnit(alliesType.ToString()).cpPrice;
		// When the player has no data for this unit, no price is shown.
		if (isUnitUnLocked())
		{
			lblPrice.text = price.ToString("0");
		}
		else
		{
			lblPrice.text = string.Empty;
		}
		lblCnt.text = "0/0";
		locked.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (OS_ForcesController.instance.commander != null)
		{
			// Only the charging state is refreshed here. Ready and spawning keep their last fill
			// until reset() sets charging again.
			if (state == STATE.charging)
			{
				updateFill();
				// All three checks must pass: the commander's unit cap has room, cp covers the
				// price, and copies of this unit remain.
				if (!isCommanderUnitCountFull()&&isAffordable()&&!isUnitOutOfStock())
				{
	
					state = STATE.ready;
					toggleFrame(true);
					if (OnCharge != null)
					{
						OnCharge(this);
					}
				}
			}
		}
		else
		{
			foreground.fillAmount = 0;
			toggleFrame(false);
		}
	}


	
	private void toggleFrame(bool on) {
		frameSprite.spriteName = on ? "frame_png" : "frame_png_off";
	}

	public void reset() 
	{
		state = STATE.charging;
		updateFill();
	}

	
	private void updateFill() 
	{
		if (OS_ForcesController.instance.commander == null)
		{
			foreground.fillAmount = 0f;
			toggleFrame(false);
			return;
		}

		if (isCommanderUnitCountFull())
		{
			foreground.fillAmount = 0f;
			toggleFrame(false);
		}
		else if (isUnitOutOfStock())
		{
			foreground.fillAmount = 0f;
			toggleFrame(false);
		}
		else if (canCharge())
		{
			if (isAffordable())
			{
				foreground.color = readyColor;
				foreground.fillAmount = 1f;
				
				toggleFrame(true);
			} else {
				foreground.color = chargingColor;
				// Partial fill shows progress toward the price. For example, cp 30 with price 120
				// gives 0.25.
				foreground.fillAmount = OS_ForcesController.instance.commander.cp / price;
				
				toggleFrame(false);
			}
		}
		else
		{
			// This branch is reached when the price exceeds the commander's cpMax, so the unit
			// cannot be afforded.
			foreground.fillAmount = 0f;
			toggleFrame(false);
		}
		if (playerDataUserLevel != null)
		{
			// Shows the current count against the owned count, so 2 and 5 give 2/5. The NGUI color
			// tag recolors the slash and the maximum.
			lblCnt.text = string.Format("{0:0}[FFFF00]/{1:0}", ua.currentCount, playerDataUserLevel.unit_count);
		}
		else
		{
			lblCnt.text = string.Empty;
			locked.gameObject.SetActive(true);
			toggleFrame(false);
			// A unit with no player data is shown as locked, and Update no longer touches it.
			state = STATE.locked;
		}
	}
	
	public bool isUnitUnLocked()
	{
		return (playerDataUserLevel != null);
	}
	
	public void onClickSpawn() 
	{
		// When spawning is turned off, a click only plays the plain click sound.
		if (!OS_SpawnManager.instance.CanSpawn)
		{
			AudioController.Play("sfx_gui_click");
			return;
		}
		if (state == STATE.spawning)
			return;
		if (state == STATE.ready)
		{
			if (OnSpawn != null)
				OnSpawn(this);
			AudioController.Play("sfx_new_spawn");
			// Entering spawning before the blink blocks further clicks until reset().
			state = STATE.spawning;
			StartCoroutine(coDoSpawningEffect());
		}
		else
		{
			AudioController.Play("sfx_gui_click");
		}
	}

	IEnumerator coDoSpawningEffect() {
		foreground.gameObject.SetActive(false);
		yield return new WaitForSeconds(0.1f);
		foreground.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.15f);
		foreground.gameObject.SetActive(false);
		yield return new WaitForSeconds(0.1f);
		foreground.gameObject.SetActive(true);
		
		reset();
		yield break;
	}
	
	private bool isAffordable() {
		return price <= OS_ForcesController.instance.commander.cp;
	}
	
	private bool canCharge() {
		return price <= OS_ForcesController.instance.commander.cpMax;
	}
	
	private bool isCommanderUnitCountFull() {
		// For example, alliesCount 6 and unitCountMax 5 give 5 >= 5, so the cap counts as full.
		return (OS_ForcesController.instance.alliesCount() - 1 >= OS_ForcesController.instance.commander.unitCountMax);
	}
	

	private bool isUnitOutOfStock()
	{

		if (!isUnitUnLocked())
		{
			// Locked units count as out of stock, so updateFill blanks their fill before its lock
			// branch runs.
			return true;
		}
		return (ua.currentCount >= playerDataUserLevel.unit_count);
	}
}
