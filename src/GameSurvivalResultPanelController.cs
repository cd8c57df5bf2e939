/*
 * Runs the survival-mode result screen. Assigning a result clears the labels and starts a
 * coroutine. The coroutine plays a star animation picked by kill count, then counts up the score,
 * coin and experience labels in turn with a looping count sound. Last, it fills in the bonus rates
 * and event titles. Tweens report progress by calling OnTweenScore, OnTweenCoin and OnTweenExp by
 * name, and the button handlers swap the reward and restart panels, return home or restart a
 * survival stage.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GameSurvivalResultPanelController : BRANELOR_Shakable
{
	public UILabel			coinScore;
	public UILabel			expScore;
	public UILabel			totalScore;
	public UILabel			lblBonusScore;

	public UILabel			expBonusRate;
	public UILabel			coinBonusRate;
	public UILabel			scoreBonusRate;


	public UILabel			coinBonusTitle;
	public UILabel			scoreBonusTitle;
	public UILabel			expBonusTitle;


	public UILabel			lblMissionResultTitle;	

	public UIImageButton 	btnGameStart;

	public Animator 		animaterStar;

	public UIPanel 			pnlClearedOnly;
	public UIPanel			pnlBtnsRestart;
	public UIPanel			pnlBtnsReward;

	public GameResultInfoSurvival result { get; set; }

	void Start()
	{

	}

	/// <summary>
	/// Each call starts another animation coroutine, which runs alongside any coroutine already
	/// running from an earlier call.
	/// </summary>
	public void setGameResultInfo(GameResultInfoSurvival info)
	{
		result = info;
		updateScoreResult();
	}

	public void updateScoreResult()
	{
		totalScore.text		= "0";
		coinScore.text		= "0";
		expScore.text		= "0";

		scoreBonusRate.text = string.Empty;
		coinBonusRate.text  = string.Empty;
		expBonusRate.text   = string.Empty;

		coinBonusTitle.text = string.Empty;
		scoreBonusTitle.text = string.Empty;
		expBonusTitle.text = string.Empty;

		// The bonus label shows the clear bonus plus the bonus with thousands separators, for
		// example 1200 + 300 shows "1,500".
		lblBonusScore.text = String.Format("{0:#,0}" ,(result.ClearBonusScore + result.BonusScore));

		StartCoroutine(doAnimation());
	}

	IEnumerator doAnimation()
	{
		yield return null;

		// The thresholds are strict: 301 or more kills gives three stars, 201 to 300 gives two and
		// 101 to 200 gives one. At 100 or fewer there is no star, only a short pause, and each
		// wait gives the animation time before counting starts.
		if(result.KillCnt > 300)
		{
			animaterStar.SetTrigger("star_03");
			yield return new WaitForSeconds(1.3f);
		}
		else if(result.KillCnt > 200)
		{
			animaterStar.SetTrigger("star_02");
			yield return new WaitForSeconds(1.0f);
		}
		else if(result.KillCnt > 100)
		{
			animaterStar.SetTrigger("star_01");
			yield return new WaitForSeconds(0.6f);
		}
		else
		{
			yield return new WaitForSeconds(0.2f);
		}

		// iTween calls the named method on this object with the interpolated value, so the string
		// must match a method name. The next wait equals the tween time so the loop sound stops as
		// counting ends.
		iTween.ValueTo(this.gameObject, iTween.Hash( "from", 0, "to", result.TotalScore   , "time", 1.0f, "onupdate", "OnTweenScore"));

			// 스코어 카운팅 사운드 루프중
			AudioController.Play("sfx_money_count_lp");
		yield return new WaitForSeconds(1.0f);	
			// 사운드 꺼줍니다.
			AudioController.Stop("sfx_money_count_lp");
			AudioController.Play("sfx_money_count_done");
		iTween.ValueTo(this.gameObject, iTween.Hash( "from", 0, "to", result.TotalCoin    , "time", 0.5f, "onupdate", "OnTweenCoin"));
		
			// 스코어 카운팅 사운드 루프중
			AudioController.Play("sfx_money_count_lp");
		yield return new WaitForSeconds(0.5f);	
			// 사운드 꺼줍니다.
			AudioController.Stop("sfx_money_count_lp");
			AudioController.Play("sfx_money_count_done");

		iTween.ValueTo(this.gameObject, iTween.Hash( "from", 0, "to", result.TotalLevelScore   , "time", 0.5f, "onupdate", "OnTweenExp"));

			// 스코어 카운팅 사운드 루프중
			AudioController.Play("sfx_money_count_lp");
		yield return new WaitForSeconds(0.5f);	

			// 사운드 꺼줍니다.
			AudioController.Stop("sfx_money_count_lp");
			AudioController.Play("sfx_money_count_done");
		
		// The score rate is a fraction scaled to percent, so 0.25 shows "BONUS 25%". The
		// experience and coin values come through Hidden() and are printed as they are, and only
		// the coin value skips the {0:0} rounding.
		scoreBonusRate.text = string.Format( "BONUS {0:0}%" , result.TotalBonusScoreRate*100f );
		expBonusRate.text   = string.Format( "BONUS {0:0}%" , result.ExtraExpPercent.Hidden() );
		coinBonusRate.text  = string.Format( "BONUS {0}%"   , result.ExtraCoinPercent.Hidden() );

		// 이밴트가 참이고 값이 있다면 타이틀 표시
		if(OS_SpotEventManager.instance.isEventValid("coins") &&
		   OS_SpotEventManager.instance.getSpotEventValue("coins") > 0.0f)
		{
			coinBonusTitle.text = OS_SpotEventManager.instance.getSpotEventTitle("coins");
		}
		else
		{
			coinBonusTitle.text = string.Empty;
		}

		if(OS_SpotEventManager.instance.isEventValid("score") &&
		   OS_SpotEventManager.instance.getSpotEventValue("score") > 0.0f)
		{
			scoreBonusTitle.text = OS_SpotEventManager.instance.getSpotEventTitle("score");
		}
		else
		{
			scoreBonusTitle.text = string.Empty;
		}

		if(OS_SpotEventManager.instance.isEventValid("exp") &&
		   OS_SpotEventManager.instance.getSpotEventValue("exp") > 0.0f)
		{
			expBonusTitle.text = OS_SpotEventManager.instance.getSpotEventTitle("exp");
		}
		else
		{
			expBonusTitle.text = string.Empty;
		}

	}

	/// <summary>
	/// This runs on every tween update, so the click sound repeats for the whole count.
	/// </summary>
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

	/// <summary>
	/// Subscribing on enable and unsubscribing on disable stops the static event from calling this
	/// panel while it is inactive.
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
	/// The message box's show coroutine must finish before the box is closed and the reward buttons
	/// give way to the restart buttons.
	/// </summary>
	IEnumerator onClickReward()
	{
		var win = BRANELORSysUtil.createUI<UIMCSMessageBox>("panel gacha stage clear reward");
		yield return StartCoroutine(win.show());
		win.close();

		pnlBtnsRestart.gameObject.SetActive(true);
		pnlBtnsReward .gameObject.SetActive(false);
	}

	IEnumerator onClickRestart()
	{
		// The survival start mode and a random stage are set before onGameStart is called.
		OS_TeamManager.instance.setStartModeSurvival();
		OS_LevelResourceManager.instance.pickRandomSurvivalStage();
		KKHomeManager.instance.onGameStart();
		yield return null;
	}

	void postKakaoStory()
	{
		KKHomeManager.instance.doPostKakaoStory();
	}

}
