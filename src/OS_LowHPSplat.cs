/*
 * Shows a blinking screen overlay when the commander's life is low. The commander reference is
 * learned from two static events, subscribed only while enabled. Update recomputes panel alpha and
 * blinking every frame from the commander's life fraction.
 */
using UnityEngine;

public class OS_LowHPSplat : MonoBehaviour
{
	private bool hasCommanderOnce;

	public UIPanel pnl;

	public float alphaMax;

	public UIAlphaBlinkM blink;

	public OS_Commander commander;

	private float commander_life_per;

	private void OnEnable()
	{
		print("OS_LowHPSplat OnEnable");
		OS_Commander.OnCommanderCreated += onCommandCreated;
		OS_GameController.OnNewCommanderElected += handleOnNewCommanderElected;
	}

	private void OnDisable()
	{
		OS_Commander.OnCommanderCreated -= onCommandCreated;
		OS_GameController.OnNewCommanderElected -= handleOnNewCommanderElected;
	}

	private void onCommandCreated(OS_Commander new_commander)
	{
		this.commander = new_commander;
		this.hasCommanderOnce = true;
	}

	private void handleOnNewCommanderElected(OS_Commander new_commander)
	{
		this.commander = new_commander;
		this.hasCommanderOnce = true;
	}

	private void Awake()
	{
		this.pnl = base.GetComponent<UIPanel>();
		this.blink = base.GetComponent<UIAlphaBlinkM>();
		this.alphaMax = 1f;
	}

	private void Update()
	{
		if (this.commander != null)
		{
			this.commander_life_per = this.commander.lifeInPercent();
			if (this.commander_life_per < 0.3f)
			{
				// Alpha ramps up as life falls below 0.3: life 0.2 gives 0.67 and life 0.15 gives
				// 1.0. Lower life goes above 1.
				this.alphaMax = (0.3f - this.commander_life_per) / 0.15f;
				this.pnl.alpha = this.alphaMax;
				this.blink.enabled = true;
			}
			else
			{
				this.pnl.alpha = 0f;
				this.blink.enabled = false;
			}
		}
		else if (this.hasCommanderOnce)
		{
			this.pnl.alpha = 1f;
			this.blink.widget.alpha = 1f;
		}
		else
		{
			this.pnl.alpha = 0f;
			this.blink.enabled = false;
		}
	}
}
