/*
 * Leaderboard popup that waits half a second after Start, then asks AllabexCloud for the first 100
 * entries sorted by the attribute named in attr and passes them to the scroll panel to build rows.
 * While the request and grid filling run, the list is hidden at alpha 0 and the scroll panel's own
 * loading indicator is shown. The "no ranking" panel appears when the server returns no entries.
 * Awake stores the newest panel in the static instance.
 */
using UnityEngine;
using System.Collections;

using PriveNia;

public class AllabexCloudLeaderBoardPanel : UIMCSMessageBox {
    public UIMCSScrollPanelAllabexCloudLeaderboard scrollPanel;
    public UIPanel pnlNoRankingInfo;

    public ArrayList battleLogs;
    public ArrayList myRankLogs;

    public string attr;
    public static AllabexCloudLeaderBoardPanel instance;

    void Awake() {
        instance = this;
        base.Awake();
    }

    void toggleNoRankingInfo(bool show) {
        pnlNoRankingInfo.gameObject.SetActive(show);
    }

    void Start() {
        toggleNoRankingInfo(false);
        StartCoroutine(retreiveData(0.5f));
    }

    protected override void onDidPopup() {
        print("onDidPopup");
    }

    IEnumerator retreiveData(float delay) {
        yield return new WaitForSeconds(delay);
        toggleNoRankingInfo(false);
        // The list stays invisible until coFillGrid has built every row, then is shown in one
        // step.
        scrollPanel.GetComponent<UIPanel>().alpha = 0;
        battleLogs = new ArrayList();
        myRankLogs = new ArrayList();

        scrollPanel.loadingPanel.gameObject.SetActive(true);

        // Page 0 and size 100 select the top 100; showLoading is false because the panel uses its
        // own loading indicator instead of the shared overlay.
        DorroRix.MonoSingletonBase<AllabexCloud>.instance.doRetreiveSortedList(
            AllabexCloudUser.Me.sid,
            attr,
            0,
            100,
            delegate(Hashtable r1) {

                scrollPanel.loadingPanel.gameObject.SetActive(false);
                BRANELORLeaderboard.instance.clear();
                ArrayList sortedLists = r1["sorts"] as ArrayList;
                // A missing or empty "sorts" list stops here with the no-ranking panel shown and
                // no grid built.
                if (sortedLists == null || sortedLists.Count == 0) {
                    toggleNoRankingInfo(true);
                    return;
                }
                for (int i = 0; i < sortedLists.Count; i++) {
                    battleLogs.Add(sortedLists[i] as Hashtable);
                }

                print("got logs:" + battleLogs.Count);

                DorroRix.MonoSingletonBase<AllabexCloud>.instance.doRetreiveRank(
                    AllabexCloudUser.Me.sid,
                    delegate(Hashtable r2) {
                    },
                    delegate(string err_id, string err_desc) {
                    }, false);

                // The grid is filled right away; it does not wait for the rank request above.
                StartCoroutine(coFillGrid());
            },
            delegate(string err_id, string err_desc) {
                // On failure only the indicator is hidden; the list stays at alpha 0 and the
                // no-ranking panel stays off.
                scrollPanel.loadingPanel.gameObject.SetActive(false);
            }
            , false
        );
    }

    IEnumerator coFillGrid() {
        yield return StartCoroutine(scrollPanel.coFillGrids(battleLogs));
        toggleNoRankingInfo(battleLogs.Count == 0);
        scrollPanel.GetComponent<UIPanel>().alpha = 1;
    }
}
