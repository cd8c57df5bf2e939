/*
 * Shows one versus-battle log entry in a scrolling list cell. load stores the log hashtable and
 * fills in the labels, the commander thumbnail, the win or loss panel and the reward button, and
 * the later handlers read keys from that same table. setNullCell instead turns the cell into an
 * invisible, unclickable placeholder. onClickReward asks the server for the reward and locks the
 * button when the request succeeds.
 */
using UnityEngine;
using System.Collections;


public class Cell_VSBattleLog : UIMCSCell
{
	public KKNameImgLoader nameImageLoader;
	public KKProfileImgLoader photoLoader;
	public UILabel lblName;
	public UISprite spriteCommanderThumb;
	public UILabel lblPlayerLevel;
	public UILabel lblCommanderLevel;
	public UILabel lblWinRate;
	public UIDragScrollView panelBG;
	public UIDragScrollView panelContents;
	public GameObject pnlWinOnly, pnlLooseOnly;
	public UILabel lblSubtitleWin, lblSubtitleLoose;
	public UIMCS_CompletePriceBtn rewardBtn;

	/// <summary>
	/// Set to true by setNullCell when the cell becomes a blank placeholder.
	/// </summary>
	bool isNullCell=false;


	/// <summary>
	/// Kept from load so that loadPhoto, onClickReward and onClickRevenge can read challenger_uid,
	/// profile_url and log_id, so load has to run before any of them.
	/// </summary>
	Hashtable battleLog;

	public void Awake()
	{
		// Both result panels start hidden until load picks one of them.
		pnlWinOnly.SetActive(false);
		pnlLooseOnly.SetActive(false);
	}

	// 빈 셀 처리
	public void setNullCell()
	{
		isNullCell=true;
		panelContents.gameObject.SetActive(false);
		panelBG.gameObject.SetActive(true);

		// Background children are made transparent rather than deactivated, so the blank cell
		// keeps its place in the grid; each child is assumed to carry a UIWidget.
		foreach(Transform child in panelBG.transform)
		{
			child.GetComponent<UIWidget>().alpha=0.0f;
		}

		// Turning off the message sender and the collider stops clicks on the blank cell.
		GetComponent<UIButtonMessage>().enabled = false;
		GetComponent<BoxCollider>().enabled = false;
	}

	public override void loadPhoto()
	{
		photoLoader.load(battleLog["challenger_uid"].ToString(), BRANELORCryptography.Decrypt(battleLog["profile_url"].ToString()));
	}

	public void load(Hashtable battleLog)
	{
		this.battleLog = battleLog;

		// A clear_rank above zero counts as a win: rank 2 shows the win panel with key
		// VS_BATTLE_RESULT_TITLE_2, while rank 0 shows the loss panel with
		// VS_BATTLE_RESULT_TITLE_0.
		int rank = int.Parse(battleLog["clear_rank"].ToString());
		bool isVictory = rank > 0;
		print("isVictory:"+isVictory);
		pnlWinOnly.SetActive(isVictory);
		pnlLooseOnly.SetActive(!isVictory);

		lblName.text = BRANELORCryptography.Decrypt(battleLog["nick_name"].ToString());

		if(isVictory)
		{
			lblSubtitleWin.text = TextManager.GetText("VS_BATTLE_RESULT_TITLE_"+rank.ToString());
		}
		else
		{
			lblSubtitleLoose.text = TextManager.GetText("VS_BATTLE_RESULT_TITLE_"+rank.ToString());
		}

		lblPlayerLevel.text = OS_Player.instance.getPlayerLevelByExp(float.Parse(battleLog["reputation_score"].ToString())).ToString();
		string cid = battleLog["commander_id"].ToString();
		var dbCommander = OS_CommanderDB.instance.getDB(cid);
		spriteCommanderThumb.spriteName = dbCommander.faceSprite;
		// NGUI colour markup draws the level in yellow, and [-] ends the colour.
		lblCommanderLevel.text = string.Format("LV.[FFFF00]{0}[-]", OS_CommanderDB.instance.getCommanderLevel(cid, float.Parse(battleLog["commander_exp"].ToString())));
		// The localized WIN_RATE_TITLE, wrapped in parentheses, is the format string, with the
		// total battle count as argument 0 and the win count as argument 1.
		lblWinRate.text = string.Format("("+TextManager.GetText("WIN_RATE_TITLE")+")",
			int.Parse(battleLog["vs_total_battle_cnt"].ToString()),
			int.Parse(battleLog["vs_win_cnt"].ToString())
		);

		// reward_type must exactly match a PRICE_TYPE name, or Enum.Parse throws.
		rewardBtn.setPrice((GameProgressManager.PRICE_TYPE)System.Enum.Parse(typeof(GameProgressManager.PRICE_TYPE), battleLog["reward_type"].ToString()), 
			int.Parse(battleLog["reward_qty"].ToString()));
	}

	IEnumerator onClickReward()
	{
		MCSWWW www = new MCSWWW(BRANELORServerUtil.instance.getURL_get_reward_vs_battle_log(battleLog["log_id"].ToString()));
		yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));

		// The response is applied and the button is locked only on an ok status; on any other
		// status nothing changes and the button stays usable.
		if(www.wwwStatus == MCSWWW.WWW_STATUS.ok)
		{
			Hashtable ht = (Hashtable)DorroRix.MiniJSON.jsonDecode(www.www.text);
			GameProgressManager.GetInstance().syncResult(ht);
			rewardBtn.lblTitle.text = TextManager.GetText("REWARD_DONE_TITLE");
			rewardBtn.GetComponent<UIButton>().isEnabled = false;

			KakaoLBManager.instance.toast(TextManager.GetText("VS_BATTLE_REWARD_DONE_TITLE"),
				                              TextManager.GetText("VS_BATTLE_REWARD_DONE_BODY"));
		}
	}

	void onClickRevenge()
	{
		KKHomeManager.instance.openRevenge(battleLog["challenger_uid"].ToString());
	}
}
