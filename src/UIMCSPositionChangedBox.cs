/*
 * Box announcing the player's new leaderboard position. It shows the player's row next to the
 * leaderboard user at that position. setPosition fills both rows from KakaoManager,
 * GameProgressManager and BRANELORLeaderboard. show fades the box in, springs its scale, plays a
 * wind sound, slides both rows to their final heights, then waits for btnPressed.
 */
using System.Collections;
using UnityEngine;

public class UIMCSPositionChangedBox : UIMCSMessageBox {
	public UILabel lblPosition;
    public RankingPositionChangeCellControl infoMe;
    public RankingPositionChangeCellControl infoYou;


	void Start() {
		base.Start();
		show();
	}
	
	public void setPosition( int newPosition ) {
        // An empty leaderboard leaves the label and both rows untouched.
        if (BRANELORLeaderboard.instance.rankings.Count == 0) {
            return;
        }
		// The label is the whole number followed by the suffix returned by getTHtail.
		lblPosition.text = newPosition.ToString("0") + BRANELORSysUtil.getTHtail( newPosition );

        string me_uid = KakaoManager.instance.localuser["user_id"].ToString();
		infoMe.setInfo( newPosition, KakaoManager.instance.getKKNameById( me_uid ), GameProgressManager.GetInstance().getScore(), OS_Player.instance.level, me_uid, KakaoManager.instance.getProfileThumbUrl( me_uid ) );
		
		// The other row shows the user at rank p, clamped to 1 through the leaderboard count, but
		// it is labelled newPosition+1. With 5 users, newPosition 0 shows rank 1 and newPosition 7
		// shows rank 5.
		int p = Mathf.Clamp( newPosition, 0, BRANELORLeaderboard.instance.rankings.Count );
		if( p < 1 ) p=1;
        BRANELORSocialUser target = BRANELORLeaderboard.instance.getUser(p - 1);
		infoYou.setInfo(newPosition+1, target.name, target.score, OS_Player.instance.getPlayerLevelByExp( target.levelScore ), target.id, target.profile_url);
	}	
	
	public IEnumerator show() {
		btnPressed = false;				
		        
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 0,
            "to", 1,
            "time", 0.3f,
            "onupdate", "OnFadeInUpdate"
        ));
		
		
	    iTween.ScaleFrom(pnlMessageBox.gameObject, iTween.Hash(
	        "scale", Vector3.one * 0.6f,
	        "time", 0.3f,
	        "easetype", "spring")
	    );
		// Waits out the 0.3 s fade and scale before the rows slide.
		yield return new WaitForSeconds( 0.5f );
		
		AudioController.Play( "fx_game_wind" );
		
		// infoMe ends at local y 111, above infoYou at 25.
		iTween.MoveTo(infoMe.gameObject, iTween.Hash(
            "y", 111,
            "time", 0.5f,
            "easetype", "spring",
            "islocal", true
        ));
		
		iTween.MoveTo(infoYou.gameObject, iTween.Hash(
            "y", 25,
            "time", 0.5f,
            "easetype", "spring",
            "islocal", true
        ));

		// Keeps the coroutine suspended until btnPressed becomes true.
		while( !btnPressed ) {			
			yield return null;	
		}		
	}
	
	void postKakaoStory() {
		KKHomeManager.instance.doPostKakaoStory();
	}
}
