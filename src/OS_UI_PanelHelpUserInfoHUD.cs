/*
 * Fills this battle HUD from OS_RequestCommander's helper user and borrowed commander. Each part
 * is drawn only when it is not null; otherwise its labels keep whatever they showed before.
 */
using UnityEngine;

/// <summary>
/// In battle: the friend who lent a commander, with that commander.
/// </summary>
public class OS_UI_PanelHelpUserInfoHUD : MonoBehaviour
{
	public UILabel lblName;

	public KKProfileImgLoader photoLoader;

	public OS_UICommanderIcon commanderIcon;

	public void load()
	{
		OS_HelperUser helper = OS_RequestCommander.instance.helperUser;
		if (helper != null)
		{
			this.lblName.text = helper.name;
			this.photoLoader.load(helper.uid, helper.profile_url, false);
		}
		OS_PD_CommanderInfo commander = OS_RequestCommander.instance.requestCommander;
		if (commander != null)
		{
			// The icon works out the level from exp, and blanks itself if the commander id is
			// unknown.
			this.commanderIcon.setCommanderInfo(commander.commander_id, commander.exp, commander.special_level);
		}
	}
}
