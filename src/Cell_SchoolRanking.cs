/*
 * Renders one school ranking row from a SchoolRankingInfo, or makes it an invisible spacer.
 * setNullCell sets isNullCell, which stops Start from showing the hidden contents again, so
 * setNullCell may be called before Start runs.
 */
using UnityEngine;

public class Cell_SchoolRanking : MonoBehaviour {
	public UISprite bg;
	public UISprite cell_bg_selected;
	public int cellIndex = 0;
	public GameObject panelContents;
	public GameObject panelBG;
	public UILabel lblName;
	public UILabel lblScore;
	public UISprite medal;
	public UILabel lblLocal;
	public UILabel lblPosition;
	
	public UIWidget anchoredWidget;
	private bool isNullCell = false;

	// Use this for initialization
	public void Start () {
		if( !isNullCell ) {
			panelContents.SetActive(true);
		}
	}
	
	public void setNullCell() {
		isNullCell = true;
		panelContents.gameObject.SetActive(false);
		panelBG.gameObject.SetActive(true);

		foreach( UIWidget child in panelBG.GetComponentsInChildren<UIWidget>() ) {
			child.alpha = 0;
		}
		
		this.GetComponent<UIButtonMessage>().enabled = false;
		this.GetComponent<BoxCollider>().enabled = false;
	}
	
	// create cell contents
	public void load(int position, SchoolRankingInfo s) {
		// Global rows always use medal style 1 and show a location built from Sido and Local, with
		// an empty position label. Local rows use the school's Position for both the medal and the
		// label. For any other ranking type these labels are left unchanged.
		if( s.RankingType == UIMCSMessageSchoolRanking.RankingType.RANKING_GLOBAL ) {
			GameUtil.setMedal(medal, 1);
			lblName.text = string.Format("{0}", s.Name );
			lblLocal.text = string.Format("{0} {1}", s.Sido, s.Local );
			lblPosition.text = string.Empty;
		}
		else if( s.RankingType == UIMCSMessageSchoolRanking.RankingType.RANKING_LOCAL)
		{
			GameUtil.setMedal(medal, s.Position);
			lblName.text = s.Name;
			lblLocal.text = string.Empty;
			lblPosition.text = s.Position.ToString();
		}
		// Runs for every ranking type and formats the score with the shared application format.
		lblScore.text = s.Score.ToString(AppConfig.kScoreFormat );
	}
}
