/*
 * Fills the versus-battle result screen from a GameResultInfoVS. setGameResultInfo stores the
 * result, resets and animates the coin and star display, and fills both player profiles with
 * surviving-unit counts and damage percentages. Start then chooses the reward or restart buttons
 * from the same result, so the result must be set before Start runs. The coin count is a tween
 * whose steps are sent to OnTweenCoin. The reward coroutine later swaps the reward buttons for the
 * restart ones.
 */
using UnityEngine;
using System.Collections;
using Hashtable = System.Collections.Hashtable;

public class GameVSResultPanelController : BRANELOR_Shakable
{
	public UILabel 	coinScore;
	public UILabel 	coinBonusRate;
	public UILabel 	coinBonusTitle;
	public UILabel 	lblMissionResultTitle;
	public UILabel 	lblBattleResultTitle;
	public Animator animaterStar;
	public UIPanel	pnlVictoryOnly;
	public UIPanel	pnlLooseOnly;
	public UIPanel	pnlBtnsRestart;
	public UIPanel	pnlBtnsReward;

	public OS_PlayerProfilePanel profile_1p;
	public OS_PlayerProfilePanel profile_2p;

	public UILabel lbl1pSurvivalUnitCnt;
	public UILabel lbl1pDamageRate;

	public UILabel lbl2pSurvivalUnitCnt;
	public UILabel lbl2pDamageRate;

	/// <summary>
	/// Read by Start, loadProfile and the animation coroutine; each of them dereferences it, so it
	/// has to be assigned through setGameResultInfo first.
	/// </summary>
	public GameResultInfoVS result { get; set; }
	/// <summary>
	/// A victory shows the reward buttons and a defeat shows the restart buttons; the two panels
	/// are always set to opposite states.
	/// </summary>
	void Start()
	{
		if(result.IsVictory)
		{
			pnlBtnsRestart.gameObject.SetActive(false);
			pnlBtnsReward.gameObject.SetActive(true);
		}
		else
		{
			pnlBtnsRestart.gameObject.SetActive(true);
			pnlBtnsReward.gameObject.SetActive(false);
		}
	}



	/// <summary>
	/// In both branches the challenger's numbers sit beside the local player's profile and the
	/// challengee's numbers sit beside the opponent's. A victory puts the local player on the 1p
	/// side and a defeat puts it on the 2p side.
	/// </summary>
	void loadProfile()
	{
		if(result.IsVictory)
		{
			profile_1p.setLevel(OS_Player.instance.level,OS_Player.instance.getNormalizedLevelVal());
			profile_1p.setProfile(OS_Player.instance.uid,OS_Player.instance.name,OS_Player.instance.profile_url);
			
			
			// The opponent's level and level progress are worked out from its raw experience with
			// the local player's level formulas.
			float otherExp = OS_TeamManager.instance.other.exp;
			profile_2p.setLevel(OS_Player.instance.getPlayerLevelByExp(otherExp),  OS_Player.instance.getPlayerLevelPerValByExp(otherExp));
			profile_2p.setProfile(OS_TeamManager.instance.other.uid,OS_TeamManager.instance.other.name,OS_TeamManager.instance.other.profile_url);


			lbl1pSurvivalUnitCnt.text = string.Format("{0}/{1}",result.challenger.unit_remaining,result.challenger.unit_total);
			float win1p = result.challenger.hp_remaining;
			float win1pTotal = result.challenger.hp_total;
			// Damage is the share of total HP lost. For example, 30 HP remaining of 120 gives 100
			// - 30*100/120 = 75, and the "{0:0}" format shows it as "75%".
			float dmage1p = 100.0f - win1p * 100.0f / win1pTotal;
			lbl1pDamageRate.text = string.Format("{0:0}%", dmage1p);


			lbl2pSurvivalUnitCnt.text = string.Format("{0}/{1}",result.challengee.unit_remaining,result.challengee.unit_total);

			float win2p = result.challengee.hp_remaining;
			float win2pTotal = result.challengee.hp_total;
			float dmage2p = 100.0f - win2p * 100.0f / win2pTotal;
			lbl2pDamageRate.text = string.Format("{0:0}%", dmage2p);

		}
		else
		{
			profile_2p.setLevel(OS_Player.instance.level,OS_Player.instance.getNormalizedLevelVal());
			profile_2p.setProfile(OS_Player.instance.uid,OS_Player.instance.name,OS_Player.instance.profile_url);
			
			
			float otherExp = OS_TeamManager.instance.other.exp;

			profile_1p.setLevel(OS_Player.instance.getPlayerLevelByExp(otherExp),  OS_Player.instance.getPlayerLevelPerValByExp(otherExp));
			profile_1p.setProfile(OS_TeamManager.instance.other.uid,OS_TeamManager.instance.other.name,OS_TeamManager.instance.other.profile_url);
			
			
			lbl1pSurvivalUnitCnt.text = string.Format("{0}/{1}",result.challengee.unit_remaining,result.challengee.unit_total);

			float win2p = result.challengee.hp_remaining;
			float win2pTotal = result.challengee.hp_total;
			float dmage2p = 100.0f - win2p * 100.0f / win2pTotal;
			lbl1pDamageRate.text = string.Format("{0:0}%", dmage2p);
			
			
			lbl2pSurvivalUnitCnt.text = string.Format("{0}/{1}",result.challenger.unit_remaining,result.challenger.unit_total);

			float win1p = result.challenger.hp_remaining;
			float win1pTotal = result.challenger.hp_total;
			float dmage1p = 100.0f - win1p * 100.0f / win1pTotal;
			lbl2pDamageRate.text = string.Format("{0:0}%", dmage1p);
			
		}

	}
	/// <summary>
	/// The order matters: updateScoreResult resets the labels and starts the animation before the
	/// profiles are filled, and the title key is built from the clear rank, so rank 2 looks up
	/// "VS_BATTLE_RESULT_TITLE_2".
	/// </summary>
	public void setGameResultInfo(GameResultInfoVS info)
	{
		result = info;
		updateScoreResult();
		loadProfile();

		lblBattleResultTitle.text = TextManager.GetText("VS_BATTLE_RESULT_TITLE_"+result.Clear_rank.ToString());
	}

	/// <summary>
	/// Updates the score result.
	/// </summary>
	public void updateScoreResult()
	{
		// The coin labels are cleared here and filled in only at the end of doAnimation.
		coinScore.text = "0";
		coinBonusRate.text = string.Empty;
		coinBonusTitle.text = string.Empty;

 		lblMissionResultTitle.text = result.IsVictory ? "VICTORY" : "DEFEATED";
		
		pnlVictoryOnly.gameObject.SetActive(result.IsVictory);
		pnlLooseOnly.gameObject.SetActive(!result.IsVictory);
		
		StartCoroutine(doAnimation());
	}
	
	IEnumerator doAnimation()
	{
		// Waits one frame before firing the star trigger.
		yield return null;
		// The wait after each star trigger grows with the rank: 1.3 s for three stars, 1.0 s for
		// two and 0.6 s for one. Any other rank gets only 0.2 s and fires no trigger.
		if(result.Clear_rank==3)
		{
			animaterStar.SetTrigger("star_03");
			yield return new WaitForSeconds(1.3f);
		}
		else if(result.Clear_rank==2)
		{
			animaterStar.SetTrigger("star_02");
			yield return new WaitForSeconds(1.0f);
		}
		else if(result.Clear_rank==1)
		{
			animaterStar.SetTrigger("star_01");
			yield return new WaitForSeconds(0.6f);
		}
		else
		{
			yield return new WaitForSeconds(0.2f);
		}

		// Counts from 0 to TotalCoin over 0.5 s. iTween calls OnTweenCoin by name with each
		// interpolated value.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", result.TotalCoin, "time", 0.5f, "onupdate","OnTweenCoin"));
		AudioController.Play("sfx_money_count_lp");

		// This wait matches the 0.5 s tween, so the looping count sound stops when the count
		// reaches its total.
		yield return new WaitForSeconds(0.5f);
		AudioController.Stop("sfx_money_count_lp");
		AudioController.Play("sfx_money_count_done");

		// The bonus title is shown only while the "coins" spot event is valid and its value is
		// above zero.
		if(OS_SpotEventManager.instance.isEventValid("coins") && OS_SpotEventManager.instance.getSpotEventValue("coins")>0)
		{
			coinBonusTitle.text = OS_SpotEventManager.instance.getSpotEventTitle("coins");
		}
		else
		{
			coinBonusTitle.text = string.Empty;
		}
		
		coinBonusRate.text = string.Format("BONUS {0}%",result.ExtraCoinPercent.Hidden());
	}
	
	/// <summary>
	/// Runs once per tween step, so the click sound plays on every update of the counter.
	/// </summary>
	void OnTweenCoin(float amount)
	{
		AudioController.Play("fx_home_button_click");
		coinScore.text = amount.ToString(AppConfig.kScoreFormat);
	}
	/// <summary>
	/// Subscribing on enable and unsubscribing on disable keeps the static logout event from
	/// holding a reference to an inactive panel.
	/// </summary>
	public void OnEnable()
	{
		KakaoManager.OnLogout += onLogout;
	}
	public void OnDisable()
	{
		KakaoManager.OnLogout -= onLogout;
	}
	public void onLogout()
	{
	}
	
	
	
	void onClickHome()
	{	
		LoadSceneManager.LoadLevel("home");		
	}
	
	/// <summary>
	/// Waits until the reward box's show coroutine finishes, then closes the box and replaces the
	/// reward buttons with the restart buttons, so a reward is offered once per result screen.
	/// </summary>
	IEnumerator onClickReward()
	{
		UIMCSMessageBox win = BRANELORSysUtil.createUI<UIMCSMessageBox>("panel gacha stage clear reward");
		yield return StartCoroutine(win.show());	
		win.close();

		pnlBtnsRestart.gameObject.SetActive(true);
		pnlBtnsReward.gameObject.SetActive(false);
	}

	void onClickGameReady()
	{
		KKHomeManager.instance.doGameReady();
	}

	void postKakaoStory()
	{
		KKHomeManager.instance.doPostKakaoStory();
	}
	
}
