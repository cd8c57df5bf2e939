/*
 * Message box that lists versus battle logs. Start hides the no-data panel and, after 0.5 s,
 * `retrieveBattleLog` shows the loading overlay, fetches the log from the server and decodes the
 * JSON into `battleLogs`. It then fills the scroll panel and shows the no-data panel when the list
 * is empty. `onClickAcceptAll` sends a clear request, syncs its result into game progress, shows a
 * toast and cancels the dialog. `cancelDialog` also cancels the scroll panel and clears the
 * overlay.
 */
using System;
using System.Collections;

using System.Collections.Generic;
using UnityEngine;

public class VSBattleLogPopupPanelController : UIMCSMessageBox {

    [SerializeField] public UIMCSScrollPanelVSBattleLog scrollPanel;

    [SerializeField] public UIPanel pnlNoRankingInfo;

    [HideInInspector]
    public ArrayList battleLogs;
    public static VSBattleLogPopupPanelController instance;

    UI_RankingCategoryTab.RANKING_CATEGORY ranking_category = UI_RankingCategoryTab.RANKING_CATEGORY.LEADERBOARD_WORLD;


    /// <summary>
    /// This hides the base Awake instead of overriding it, and Unity calls this one, so the base
    /// setup runs only through the explicit base call.
    /// </summary>
    void Awake()
    {
        instance = this;
        base.Awake();
    }

   
    // Use this for initialization
    void Start () {
        // The base Start runs first, so showing the top menu and announcing the window happen
        // before the fetch begins.
        base.Start();
        toggleNoRankingInfo(false);
        StartCoroutine( retrieveBattleLog(0.5f));
        
	}


    protected override void onDidPopup()
    {
        print ("onDidPopup");
    }

    IEnumerator onClickAcceptAll(){
        // The overlay spans only the request. The toast and the cancel follow whatever the status
        // was.
        KKHomeTools.setLoading(true);
        MCSWWW www = new MCSWWW( BRANELORServerUtil.instance.getURL_vs_battle_log_clear() );
        yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));

        if (www.wwwStatus == MCSWWW.WWW_STATUS.ok) {
            // An ok response is decoded as a JSON object and passed whole to `syncResult`.
            Hashtable result = (Hashtable)DorroRix.MiniJSON.jsonDecode(www.www.text);
            GameProgressManager.GetInstance().syncResult( result );

        }
        KKHomeTools.setLoading(false);

        KakaoLBManager.instance.toast(TextManager.GetText("VS_BATTLE_LOG_REWARD_ACCEPT_ALL_DONE_TITLE"), TextManager.GetText("VS_BATTLE_LOG_REWARD_ACCEPT_ALL_DONE_BODY"));
        cancelDialog();

    }

    IEnumerator retrieveBattleLog(float delay)
    {
        yield return new WaitForSeconds(delay);

        KKHomeTools.setLoading(true);
        toggleNoRankingInfo(false);
        // The list is hidden (alpha 0) while loading.
        scrollPanel.GetComponent<UIPanel>().alpha = 0;

        // A fresh list on each call, so a repeated fetch does not append to old entries.
        battleLogs = new ArrayList();

        MCSWWW www = new MCSWWW( BRANELORServerUtil.instance.getURL_vs_battle_log() );
        yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));


        
        // On any other status the loading overlay is cleared and the list is shown as it stands.
        if (www.wwwStatus != MCSWWW.WWW_STATUS.ok) {
            KKHomeTools.setLoading(false);
            scrollPanel.GetComponent<UIPanel>().alpha = 1;
        }
        if (www.wwwStatus == MCSWWW.WWW_STATUS.ok) {
            
            Hashtable r = (Hashtable)DorroRix.MiniJSON.jsonDecode(www.www.text);
            BRANELORLeaderboard.instance.clear();
            
            // The response must carry a `vs_battle_log` array; if it is missing, `logs` is null
            // and `Count` throws.
            ArrayList logs = r["vs_battle_log"] as ArrayList;

            if(logs.Count == 0){
                showNoRankingCell();
            } else {
                
                for( int i = 0 ; i < logs.Count ; i++ ){

                    // Entries are cast with `as`, so an entry that is not an object is added as
                    // null.
                    battleLogs.Add(logs[i] as Hashtable);

                }

                print ("got logs:"+battleLogs.Count);
            }

            

            // Runs even for an empty list, so the panel is filled with the current contents either
            // way.
            yield return StartCoroutine(scrollPanel.coFillGrids(battleLogs));


            // For example, zero entries shows the no-data panel; three entries hides it.
            toggleNoRankingInfo( battleLogs.Count == 0);
            scrollPanel.GetComponent<UIPanel>().alpha = 1;
            KKHomeTools.setLoading(false);

            
        }
    }

    void showNoRankingCell(){


    }

    /// <summary>
    /// This hides the base `cancelDialog()` with a new method, so a call through a
    /// `UIMCSMessageBox` reference skips the scroll-panel cancel.
    /// </summary>
    public void cancelDialog() {
        
        print ("cancelDialog");
        KKHomeTools.setLoading(false);
        scrollPanel.cancel();
        base.cancelDialog();
    }

  
    public void startNewGameDirectly(){


        // Starts the game on any stage-select controller found in the scene, then closes this
        // dialog.
        BRANELORStageSelectPanelController sp = FindObjectOfType<BRANELORStageSelectPanelController>();

        if( sp != null ){
            sp.onGameStart();
        }

        close();
    }
    



    void toggleNoRankingInfo(bool show)
    {
        // `pnlNoRankingInfo` must be assigned; it is used without a check.
        pnlNoRankingInfo.gameObject.SetActive(show);
    }
}
