/*
 * Fills the story result window from a GameResultInfo and animates it. setGameResultInfo stores
 * the result and resets the labels to zero or blank. It then picks the cleared or failed title and
 * button panels and starts doAnimation. doAnimation plays the star animation for the clear rank,
 * counts score, coins and exp up one after another through iTween callbacks, and shows the bonus
 * percents last. onClickReward claims the reward from the server and then swaps the reward buttons
 * for the restart buttons.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// The result screen of a story stage: stars by clear rank, the score, coins and exp counted up
/// with their bonuses, and the stage clear reward, a restart or the way home.
/// </summary>
public class GameResultPanelController : BRANELOR_Shakable
{
	public UILabel			coinScore;
	public UILabel			expScore;
	public UILabel			totalScore;
	public UILabel			lblBonusScore;

	public UILabel			expBonusRate;
	public UILabel			coinBonusRate;
	public UILabel			scoreBonusRate;

	public UILabel			lblMissionResultTitle;

	public Animator 		animaterStar;

	public UIPanel 			pnlClearedOnly;
	public UIPanel			pnlBtnsRestart;
	public UIPanel			pnlBtnsReward;

	public GameResultInfo result { get; set; }

	public void setGameResultInfo(GameResultInfo info)
	{
		result = info;
		updateScoreResult();
	}

	void updateScoreResult()
	{
		totalScore.text		= "0";
		coinScore.text		= "0";
		expScore.text		= "0";

		scoreBonusRate.text = string.Empty;
		coinBonusRate.text  = string.Empty;
		expBonusRate.text   = string.Empty;

		lblMissionResultTitle.text = TextManager.GetText(result.IsGameCleared ? "MISSION_RESULT_CLEARED" : "MISSION_RESULT_FAILED");
		// The bonus line adds the clear bonus to the percent bonus; "{0:#,0}" groups digits, so
		// 1500 + 200 shows as "1,700".
		lblBonusScore.text = String.Format("{0:#,0}", (result.ClearBonusScore + result.BonusScore));

		// The reward is only for a cleared stage; a failed one offers the restart at once.
		pnlClearedOnly.gameObject.SetActive(result.IsGameCleared);
		pnlBtnsReward.gameObject.SetActive(result.IsGameCleared);
		pnlBtnsRestart.gameObject.SetActive(!result.IsGameCleared);

		StartCoroutine(doAnimation());
	}

	IEnumerator doAnimation()
	{
		yield return null;

		// One star per clear rank point, 1 to 3.
		if(result.IsGameCleared && result.Clear_rank >= 3)
		{
			animaterStar.SetTrigger("star_03");
			// Each wait holds the counting back behind the stars: 1.3 s for three, 1.0 for two,
			// 0.6 for one, and 0.2 when the stage failed or the rank is below 1.
			yield return new WaitForSeconds(1.3f);
		}
		else if(result.IsGameCleared && result.Clear_rank == 2)
		{
			animaterStar.SetTrigger("star_02");
			yield return new WaitForSeconds(1.0f);
		}
		else if(result.IsGameCleared && result.Clear_rank == 1)
		{
			animaterStar.SetTrigger("star_01");
			yield return new WaitForSeconds(0.6f);
		}
		else
		{
			yield return new WaitForSeconds(0.2f);
		}

		// ValueTo sends values from 0 to TotalScore over one second to OnTweenScore on this
		// object. The wait of the same length stops the loop sound as the count ends, so each
		// counter finishes before the next one starts.
		iTween.ValueTo(this.gameObject, iTween.Hash( "from", 0, "to", result.TotalScore, "time", 1.0f, "onupdate", "OnTweenScore"));
		AudioController.Play("sfx_money_count_lp");
		yield return new WaitForSeconds(1.0f);
		AudioController.Stop("sfx_money_count_lp");
		AudioController.Play("sfx_money_count_done");

		iTween.ValueTo(this.gameObject, iTween.Hash( "from", 0, "to", result.TotalCoin, "time", 0.5f, "onupdate", "OnTweenCoin"));
		AudioController.Play("sfx_money_count_lp");
		yield return new WaitForSeconds(0.5f);
		AudioController.Stop("sfx_money_count_lp");
		AudioController.Play("sfx_money_count_done");

		iTween.ValueTo(this.gameObject, iTween.Hash( "from", 0, "to", result.TotalLevelScore, "time", 0.5f, "onupdate", "OnTweenExp"));
		AudioController.Play("sfx_money_count_lp");
		yield return new WaitForSeconds(0.5f);
		AudioController.Stop("sfx_money_count_lp");
		AudioController.Play("sfx_money_count_done");

		// TotalBonusScoreRate is a fraction and is scaled to percent, so 0.2 shows "BONUS 20%".
		// The coin and exp values are already percents, and "{0:0}" rounds each to a whole number.
		scoreBonusRate.text = string.Format( "BONUS {0:0}%" , result.TotalBonusScoreRate*100f );
		expBonusRate.text   = string.Format( "BONUS {0:0}%" , result.ExtraExpPercent.Hidden() );
		coinBonusRate.text  = string.Format( "BONUS {0:0}%" , result.ExtraCoinPercent.Hidden() );
	}

	void OnTweenExp(float amount)
	{
		AudioController.Play("fx_home_button_click");
		expScore.text = amount.ToString(AppConfig.kScoreFormat);
	}

	void OnTweenCoin(float amount)
	{
		AudioController.Play("fx_home_button_click");
		coinScore.text = amount.ToString(AppConfig.kScoreFormat);
	}

	void OnTweenScore(float amount)
	{
		AudioController.Play("fx_home_button_click");
		totalScore.text = amount.ToString(AppConfig.kScoreFormat);
	}

	void onClickHome()
	{
		LoadSceneManager.LoadLevel("home");
	}

	/// <summary>
	/// Claims the stage clear reward from the server, then shows it.
	/// </summary>
	IEnumerator onClickReward()
	{
		// The claim is keyed by the game id of this result, and the loading screen covers the
		// wait.
		MCSWWW www = new MCSWWW(BRANELORServerUtil.instance.getURL_get_stage_clear_reward(result.GameId));
		KKHomeTools.setLoading(true);
		yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
		KKHomeTools.setLoading(false);

		if(www.wwwStatus == MCSWWW.WWW_STATUS.ok)
		{
			Hashtable r = (Hashtable)DorroRix.MiniJSON.jsonDecode(www.www.text);
			// The server answer goes into the player's progress before the reward popup is shown.
			GameProgressManager.GetInstance().syncResult(r);

			UIMCSMessageBox win = BRANELORSysUtil.createUI<UIMCSMessageBox>("panel gacha stage clear reward");
			yield return StartCoroutine(win.show());
			win.close();
		}

		// The reward panel is hidden and the restart panel shown even when the request fails, so
		// this window offers the claim once.
		pnlBtnsRestart.gameObject.SetActive(true);
		pnlBtnsReward.gameObject.SetActive(false);
	}

	/// <summary>
	/// Plays the same stage again.
	/// </summary>
	IEnumerator onClickRestart()
	{
		// Story mode is set before onGameStart so that the new game starts as a story stage.
		OS_TeamManager.instance.setStartModeStory();
		KKHomeManager.instance.onGameStart();
		yield return null;
	}

	void postKakaoStory()
	{
		KKHomeManager.instance.doPostKakaoStory();
	}
}
