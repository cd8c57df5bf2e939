/*
 * Shows either the leaderboard panel or the login panel, depending on whether the shared user
 * record counts as authenticated. The choice is made on start-up and again whenever a login
 * succeeds or fails.
 */
using UnityEngine;


public class AllabexCloudLeaderboardParent : MonoBehaviour {
	
	public UIPanel pnlLeaderboard;
	public UIPanel pnlLogin;
	
	void OnEnable(){
		PriveNia.AllabexCloudEvent.OnLogin += HandleOnLogin;
		PriveNia.AllabexCloudEvent.OnLoginFailed += HandleOnLoginFailed;
	}
	
	void HandleOnLogin ()
	{
		updateContents ();
	}
		
	void HandleOnLoginFailed ()
	{
		updateContents ();
	}

	void OnDisable(){
		PriveNia.AllabexCloudEvent.OnLogin -= HandleOnLogin;
		PriveNia.AllabexCloudEvent.OnLoginFailed -= HandleOnLoginFailed;
	}
	
	void Awake(){
		updateContents ();
	}
	
	/// <summary>
	/// Both panels are set from the same authentication check, so exactly one of them is active.
	/// </summary>
	void updateContents() {
		pnlLeaderboard.gameObject.SetActive(DorroRix.MonoSingletonBase<AllabexCloudUser>.instance.isAuthenticated());
		pnlLogin.gameObject.SetActive(!DorroRix.MonoSingletonBase<AllabexCloudUser>.instance.isAuthenticated());
	}
	
	void kakao_migrate(){
		KKHomeManager.instance.kakao_migrate();
	}
	
}
