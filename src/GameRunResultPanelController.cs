/*
 * Shows the outcome of one run. setGameResultInfo stores the result, and updateScoreResult blanks
 * the labels and starts doAnimation. doAnimation plays a star animation chosen by kill count, then
 * counts up distance, kills, total score, coins and level score one after another through iTween
 * callbacks with a looping sound. After that it fills in the bonus percentages and any spot-event
 * titles. The panel listens for a logout event only while enabled, and private handlers cover
 * going home, the reward box, restarting and posting a story.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



public class GameRunResultPanelController : BRANELOR_Shakable 
{

    public UILabel coinScore;
    public UILabel expScore;
    public UILabel totalScore;
    public UILabel lblBonusScore;
    public UILabel expBonusRate;
    public UILabel coinBonusRate;
    public UILabel scoreBonusRate;
    public UILabel coinBonusTitle;
    public UILabel scoreBonusTitle;
    public UILabel expBonusTitle;
    public UILabel lblMissionResultTitle;
    public UIImageButton btnGameStart;
    public Animator animaterStar;



    /// <summary>
    /// Must be set before updateScoreResult runs, because that method and doAnimation read it
    /// without a null check.
    /// </summary>
    public GameResultInfoRun result { get; set; }
    
    public UIPanel pnlClearedOnly;
    public UIPanel pnlBtnsRestart;
    public UIPanel pnlBtnsReward;
    public UILabel lblDistance;
    public UILabel lblKills;
    

    void Start () 
    {
    }
    

    public void setGameResultInfo( GameResultInfoRun info )
    {
        // The result is stored first because updateScoreResult reads it straight away.
        result = info;
        updateScoreResult();
    }

    public void updateScoreResult()
    {

        // The labels start at zero or blank so the count-ups begin from a clean state; the bonus
        // texts and titles stay empty until the end of doAnimation.
        totalScore.text = "0";
        coinScore.text = "0";
        expScore.text = "0";
        scoreBonusRate.text = string.Empty;
        coinBonusRate.text = string.Empty;
        expBonusRate.text = string.Empty;

        coinBonusTitle.text = string.Empty;
        scoreBonusTitle.text = string.Empty;
        expBonusTitle.text = string.Empty;
        
        // "#,0" groups thousands, so ClearBonusScore 10000 plus BonusScore 2345 shows "12,345"
        // (the separator follows the current culture).
        lblBonusScore.text = string.Format("{0:#,0}",result.ClearBonusScore+result.BonusScore);

        StartCoroutine(doAnimation());
    }
    IEnumerator doAnimation()
    {  
        // Waits one frame before the first trigger fires.
        yield return null;

        
        // The thresholds are strict, so 300 kills gets star_02 and 301 gets star_03. Each wait
        // gives its animation time to play before the count-ups start.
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

       

        // iTween calls OnTweenDistance by name on this gameObject on each update, from 0 to
        // Distance over 1 second. The following wait matches the tween time, so the loop sound
        // stops when the count ends and the next count starts only after this one.
        iTween.ValueTo( gameObject, iTween.Hash( "from", 0, "to", result.Distance, "time", 1.0f, "onupdate", "OnTweenDistance" ) );
        AudioController.Play("sfx_money_count_lp");
        yield return new WaitForSeconds(1.0f);
        AudioController.Stop("sfx_money_count_lp");
        AudioController.Play("sfx_money_count_done");
        


        iTween.ValueTo( gameObject, iTween.Hash( "from", 0, "to", result.KillCnt, "time", 1.0f, "onupdate", "OnTweenKill" ) );
        AudioController.Play("sfx_money_count_lp");
        yield return new WaitForSeconds(1.0f);
        AudioController.Stop("sfx_money_count_lp");
        AudioController.Play("sfx_money_count_done");



        iTween.ValueTo( gameObject, iTween.Hash( "from", 0, "to", result.TotalScore, "time", 1.0f, "onupdate", "OnTweenScore" ) );
        AudioController.Play("sfx_money_count_lp");
        yield return new WaitForSeconds(1.0f);
        AudioController.Stop("sfx_money_count_lp");
        AudioController.Play("sfx_money_count_done");


        // The coin and level-score stages take 0.5 seconds each, half as long as the earlier
        // stages.
        iTween.ValueTo( gameObject, iTween.Hash( "from", 0, "to", result.TotalCoin, "time", 0.5f, "onupdate", "OnTweenCoin" ) );
        AudioController.Play("sfx_money_count_lp");
        yield return new WaitForSeconds(0.5f);
        AudioController.Stop("sfx_money_count_lp");
        AudioController.Play("sfx_money_count_done");


        iTween.ValueTo( gameObject, iTween.Hash( "from", 0, "to", result.TotalLevelScore, "time", 0.5f, "onupdate", "OnTweenExp" ) );
        AudioController.Play("sfx_money_count_lp");
        yield return new WaitForSeconds(0.5f);
        AudioController.Stop("sfx_money_count_lp");
        AudioController.Play("sfx_money_count_done");

        /////////////////////////////////////////////////////////////////////////////////

        scoreBonusRate.text = string.Format("BONUS {0:0}%", result.TotalBonusScoreRate * 100.0f);
        expBonusRate.text = string.Format("BONUS {0:0}%", result.ExtraExpPercent.Hidden() );
        coinBonusRate.text = string.Format("BONUS {0}%", result.ExtraCoinPercent.Hidden() );

        // An event title is shown only when that event is valid and its value is above zero;
        // otherwise the title is cleared.
        if(OS_SpotEventManager.instance.isEventValid("coins") && OS_SpotEventManager.instance.getSpotEventValue("coins") > 0.0f)
        {
            coinBonusTitle.text = OS_SpotEventManager.instance.getSpotEventTitle("coins");           
        }
        else
        {
            coinBonusTitle.text = string.Empty;         
        }
        
        if(OS_SpotEventManager.instance.isEventValid("score") && OS_SpotEventManager.instance.getSpotEventValue("score") > 0.0f)
        {
            scoreBonusTitle.text = OS_SpotEventManager.instance.getSpotEventTitle("score");
        }
        else
        {
            scoreBonusTitle.text = string.Empty;        
        }

        if(OS_SpotEventManager.instance.isEventValid("exp") && OS_SpotEventManager.instance.getSpotEventValue("exp") > 0.0f)
        {
            expBonusTitle.text = OS_SpotEventManager.instance.getSpotEventTitle("exp");
        }
        else
        {
            expBonusTitle.text = string.Empty;
        }

    }

    void OnTweenExp( float amount )
    {
        // This runs on every tween update, so the click sound repeats for as long as the count
        // runs.
        AudioController.Play("fx_home_button_click");
        expScore.text = amount.ToString(AppConfig.kScoreFormat);
    }

    void OnTweenCoin( float amount )
    {
        AudioController.Play("fx_home_button_click");
        coinScore.text = amount.ToString(AppConfig.kScoreFormat);
    }


    void OnTweenScore( float amount )
    {
        AudioController.Play("fx_home_button_click");
        totalScore.text = amount.ToString(AppConfig.kScoreFormat);
    }

    void OnTweenDistance( float amount )
    {
        AudioController.Play("fx_home_button_click");
        // Adds the "m" suffix after the formatted number.
        lblDistance.text = amount.ToString(AppConfig.kScoreFormat) + "m";
    }

    void OnTweenKill( float amount )
    {
        AudioController.Play("fx_home_button_click");
        lblKills.text = amount.ToString(AppConfig.kScoreFormat) + "kills";
    }
    
    public void OnEnable()
    {
        // Paired with the removal in OnDisable, so only an enabled panel receives the logout event
        // and the handler is never added twice.
        KakaoManager.OnLogout += onLogout;
    }

    public void OnDisable()
    {
        KakaoManager.OnLogout -= onLogout;
    }

    public void onLogout()
    {
       

    }
    
    private void onClickHome()
    {
        // Loads the "home" scene.
        LoadSceneManager.LoadLevel("home");
    }


    private IEnumerator onClickReward()
    {
        // Waits for the box's show coroutine to finish, then closes the box and swaps the button
        // panels so restart is shown and reward is hidden.
        UIMCSMessageBox win = BRANELORSysUtil.createUI<UIMCSMessageBox>("panel gacha stage clear reward");
        yield return StartCoroutine(win.show());
        win.close();


        pnlBtnsRestart.gameObject.SetActive(true);
        pnlBtnsReward.gameObject.SetActive(false);
    }
    
    private IEnumerator onClickRestart()
    {
        // The run start mode is set before onGameStart is called.
        OS_TeamManager.instance.setStartModeRun();
        KKHomeManager.instance.onGameStart();
        yield return null;
    }
    
    private void postKakaoStory()
    {
        KKHomeManager.instance.doPostKakaoStory();
    }

}
