/*
 * Shows one game entry in a list: load fills labels, thumbnail and reward from the record and the
 * CrossShockManager, setNullCell makes an invisible placeholder, and a tap passes the stored
 * record back to the manager.
 */
using UnityEngine;
using System.Collections;

public class Cell_CrossShockGameInfo : UIMCSCell
{
	public UILabel lblText;
	public UILabel lblDescription;
	public UILabel lblRewardCnt;
	public UISprite lblRewardType;
	public KKProfileImgLoader thumb;
	public UIDragScrollView panelContents;
	public UIDragScrollView panelBG;

	private CrossshockGameInfo gameInfo;
	private bool isNullCell;
	private Hashtable battleLog;
	public Cell_CrossShockGameInfo()
	{
	}

	/// Awake this instance. 
	public void Awake()
	{
	}
	///<summary>
	///null셀처리.
	///</summary>
	public void setNullCell()
	{
		isNullCell = true;
		panelContents.gameObject.SetActive(false);
		panelBG.gameObject.SetActive(true);
		// The background children stay active but fully transparent, so the placeholder keeps its
		// place while showing nothing.
		foreach ( Transform t in panelBG.transform  )
		{
			t.GetComponent<UIWidget>().alpha = 0.0f;
		}
		// With these turned off, taps on the placeholder do nothing.
		GetComponent<UIButtonMessage>().enabled = false;
		GetComponent<BoxCollider>().enabled = false;
	}
	/// <summary>
	/// Load the specified gameInfo. 
	/// </summary>
	public void load(CrossshockGameInfo gameInfo)
	{
		this.gameInfo = gameInfo;
		lblText.text = this.gameInfo.gameName;
		lblDescription.text = this.gameInfo.description;
		thumb.load( this.gameInfo.game_key, this.gameInfo.iconUrl );
		// The reward comes from the manager and not from the game, so every loaded cell shows the
		// same reward; for example, type 3 gives the sprite "reward_pr_thumb_3".
		lblRewardType.spriteName = "reward_pr_thumb_" + CrossShockManager.instance.rewardType;
		lblRewardCnt.text = "+"+CrossShockManager.instance.rewardCnt;
	}

	/// <summary>
	/// Raises the cell select event.
	/// </summary>
	void onCellSelect()
	{
		CrossShockManager.instance.onClick(gameInfo);
	}
}
