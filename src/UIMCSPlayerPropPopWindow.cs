/*
 * Popup describing one upgradable player prop, identified by propType and PropIndex. setIndex
 * reads the level, name and skill titles from GameProgressManager and fills the labels, thumbnail
 * and level bar. When the prop is at full level the buy button is hidden; otherwise the button
 * shows the next level's price. onContentsUpdated repaints using the stored index, and
 * OnBuyUpgradeLevel asks KakaoLBManager to upgrade the prop by one level.
 */
using UnityEngine;

public class UIMCSPlayerPropPopWindow : MonoBehaviour {
    public int PropIndex { get; set; }
	public GameProgressManager.PLAYER_PROP propType;
	
	public UILabel lblName;
	public UISlider sldLevel;
		
	public UILabel currentSkill;	
	public UILabel nextSkill;
	
	public UIMCS_SpriteAnimation animatedThumb;

	public UIMCS_PlayerPropPriceBtn btnBuy;
	
	public UIMCS_PlayerPropLevelProgressBar levelProgressBar;
	
	
	void onContentsUpdated() {
		setIndex(PropIndex);
	}
	
	public void setIndex( int index ) {
		// Stored first because every lookup below, and later repaints, read PropIndex.
		PropIndex = index;
		
		int pLevel = GameProgressManager.GetInstance().getPlayerPropLevelByIndex( propType, PropIndex );
		int pMXLevel = GameProgressManager.GetInstance().getPlayerPropMaxLevel( propType, PropIndex );
		string pName = GameProgressManager.GetInstance().getPlayerPropName( propType, PropIndex );
		
		print ("PROP:" + pName + "(" + PropIndex + ") (" +  pLevel + "/" + pMXLevel );				
		
		animatedThumb.setSeqIndex( index );
		
		lblName.text = pName;

		currentSkill.text = GameProgressManager.GetInstance().getPlayerPropExtraSkillTitle( propType, PropIndex, pLevel ); 
		
		// Example at level 2 of 5: the current skill shows level 2's title, and the button and
		// next skill show level 3. At 5 of 5 the button is hidden and FULLY_UPGRADED is shown
		// instead.
		if(GameProgressManager.GetInstance().isPlayerPropLevelFullByIndex( propType, PropIndex )) {
			btnBuy.gameObject.SetActive( false );
			nextSkill.text = TextManager.GetText( "FULLY_UPGRADED" );
		}
		else {
			btnBuy.gameObject.SetActive( true );
			btnBuy.setPrice( GameProgressManager.GetInstance().getPlayerPropUpgradePriceTypeByIndex(propType, PropIndex ), GameProgressManager.GetInstance().getPlayerPropUpgradePriceByIndex(propType, PropIndex, pLevel+1));
			nextSkill.text = GameProgressManager.GetInstance().getPlayerPropExtraSkillTitle( propType, PropIndex, pLevel+1 ); 
		}
		
		levelProgressBar.setContents( propType, PropIndex );
	}

    public void OnBuyUpgradeLevel() {
		// The level is read fresh, so the request always targets one above the level stored at
		// click time.
		int pLevel = GameProgressManager.GetInstance().getPlayerPropLevelByIndex( propType, PropIndex );
		

        StartCoroutine(KakaoLBManager.instance.onClickUpgradePlayerProp(propType, PropIndex, pLevel+1));
    }
}
