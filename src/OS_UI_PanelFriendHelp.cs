/*
 * Shows the friend's commander chosen to help in the next battle, read from OS_RequestCommander.
 * refresh runs on enable, on each Cell_FriendHelp selection event, and after the friend list box
 * closes.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Before a battle: the friend's commander chosen to help, and the button that opens the list of
/// friends to choose from.
/// </summary>
public class OS_UI_PanelFriendHelp : MonoBehaviour
{
	public UILabel lblName;

	public OS_UICommanderIcon commanderIcon;

	public GameObject pnlSelected;

	private void OnEnable()
	{
		Cell_FriendHelp.OnHelpCommanderSelected += this.refresh;
		this.refresh();
	}

	private void OnDisable()
	{
		// Unsubscribing keeps a disabled panel from redrawing on selections made elsewhere.
		Cell_FriendHelp.OnHelpCommanderSelected -= this.refresh;
	}

	public void onClickSpawnFriend()
	{
		base.StartCoroutine(this.coOpenFriendList());
	}

	private IEnumerator coOpenFriendList()
	{
		UIMCSMessageBox box = BRANELORSysUtil.createUI<UIMCSMessageBox>("panel friend help");
		if (box == null)
		{
			yield break;
		}
		// Waits until the player leaves the box, so refresh sees the final choice.
		yield return base.StartCoroutine(box.show());
		box.close();
		this.refresh();
	}

	private void refresh()
	{
		OS_RequestCommander request = OS_RequestCommander.instance;
		// The details show only when a request is set for game start with both commander and
		// helper present.
		bool selected = request != null && request.createOnGameStart && request.requestCommander != null && request.helperUser != null;
		this.pnlSelected.SetActive(selected);
		if (selected)
		{
			this.lblName.text = request.helperUser.name;
			this.commanderIcon.setCommanderInfo(request.requestCommander.commander_id, request.requestCommander.exp, request.requestCommander.special_level);
		}
	}
}
