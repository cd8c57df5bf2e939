/*
 * Popup that loads the cross-shock game list and shows it in a scroll panel. Start schedules
 * retrieveData, which waits, hides the list, fetches it through CrossShockManager, fills the grid
 * and then shows either the list or the no-ranking panel. The static instance points at the most
 * recently awakened controller.
 */
using UnityEngine;
using System.Collections;

public class CrossshockPanelController : UIMCSMessageBox
{
	public UIMCSScrollPanelCrossshock scrollPanel;
	public UIPanel pnlNoRankingInfo;

	public ArrayList battleLogs;
	
	public static CrossshockPanelController instance;

	UI_RankingCategoryTab.RANKING_CATEGORY ranking_category = UI_RankingCategoryTab.RANKING_CATEGORY.all;

	void Awake()
	{
		// Assigned before base.Awake, so other code can reach this popup as soon as it wakes.
		instance = this;
		base.Awake();
	}

	void Start ()
	{
		base.Start();
		toggleNoRankingInfo(false);
		StartCoroutine(retrieveData(0.5f));
	}

	protected override void onDidPopup ()
	{
		// when the current popup is top popup.
		print("onDidPopup");
	}

	IEnumerator onClickAcceptAll()
	{
		KKHomeTools.setLoading(true);

		KKHomeTools.setLoading(false);
		// success
		KakaoLBManager.instance.toast(TextManager.GetText("VS_BATTLE_LOG_REWARD_ACCEPT_ALL_DONE_TITLE"),
			                              TextManager.GetText("VS_BATTLE_LOG_REWARD_ACCEPT_ALL_DONE_BODY"));
		cancelDialog();

		yield return null;
	}

	IEnumerator loadList()
	{
		yield return StartCoroutine(CrossShockManager.instance.doGetList());
	}

	
	IEnumerator retrieveData(float delay)
	{
		yield return new WaitForSeconds(delay);
		toggleNoRankingInfo(false);
		// The list stays transparent while it is fetched and filled, so a half-built grid is never
		// seen.
		scrollPanel.GetComponent<UIPanel>().alpha=0.0f;
		
		yield return StartCoroutine(loadList());
		
		yield return StartCoroutine(scrollPanel.coFillGrids(CrossShockManager.instance.gameList));
		
		// The no-ranking panel appears only when the fetched list is empty.
		toggleNoRankingInfo(CrossShockManager.instance.gameList.Count==0);
		scrollPanel.GetComponent<UIPanel>().alpha=1.0f;
	}

	void showNoRankingCell()
	{
		
	}

	public void cancelDialog ()
	{
		print("cancelDialog");
		// The scroll panel is cancelled before the base class closes the dialog.
		scrollPanel.cancel();
		base.cancelDialog ();
	}

	void toggleNoRankingInfo(bool show)
	{
		pnlNoRankingInfo.gameObject.SetActive(show);
	}
}
