/*
 * Decides when to ask the player for a store review and when to pay a reward for it. Server data
 * sets whether reviews are on, the reward and the URL, and a user sync supplies the last reviewed
 * version. Reward times are kept per key in a hashtable mirrored to PlayerPrefs. Accepting the
 * prompt opens the URL and sets the reward time 60 s ahead. A reward request made after that time
 * pushes it ten years out.
 */
using UnityEngine;
using System.Collections;

public class BRANELOR_ConfirmReviewManager : MonoBehaviour {
	public string url;
	public float reward_coin;
	public bool isReviewEnabled;
	public string user_reviewed_version;
	public float startConfirmReviewAfterPlayTimeInSec;
	public int confirmReviewEveryRound;
	
	public static BRANELOR_ConfirmReviewManager instance;
	
	UIMCSMessageBox confirmReview;
	System.Collections.Hashtable rewardTimes;
	static string KDF_REVIEW_REWARD = "KDF_REWARD_TIME";

	public void setReviewInfo(System.Collections.Hashtable reviewInfo) {
		// Only a value equal to the string "1" enables reviews.
		this.isReviewEnabled = reviewInfo["enabled"].Equals("1") ? true:false;
		this.reward_coin = float.Parse(reviewInfo["reward_coin"].ToString());
		this.url = reviewInfo["url"].ToString();
	}
	
	void OnEnable() {
		GameProgressManager.OnSyncUser += HandleOnSyncUser;
	}
	
	void OnDisable() {
		GameProgressManager.OnSyncUser -= HandleOnSyncUser;
	}
	
	void HandleOnSyncUser ()
	{
		// A missing reviewed_version becomes the empty string, and any non-empty client version
		// compares greater than it.
		user_reviewed_version = GameProgressManager.GetInstance().User["reviewed_version"]!=null?GameProgressManager.GetInstance().User["reviewed_version"].ToString():string.Empty;
	}
	
	void Start () {
		instance = this;
		restoreRewardTimer(KDF_REVIEW_REWARD);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	bool canShowConfirmReview() {
		return isReviewEnabled && GameProgressManager.GetInstance().isLivedVersion();
	}
	
	// 웹이 오픈되고 필요한 조건을 모두 만족했는지. 보상 리턴하는지.
	public bool shouldConfirmReview() {
		string this_ver = OS_ClientVersion.instance.ClientVersion;
		// The round test passes one round before each multiple: with confirmReviewEveryRound set
		// to 5 it passes at TotalRoundCnt 4, 9 and 14, and a value of 0 makes the modulo throw.
		// The version test is ordinal, character by character, so "1.10" counts as lower than
		// "1.9".
		return 
			GameProgressManager.GetInstance().getTotalPlayTime() > startConfirmReviewAfterPlayTimeInSec &&
			canShowConfirmReview()  
			&& string.CompareOrdinal(this_ver, user_reviewed_version)>0
			&& GameProgressManager.GetInstance().TotalRoundCnt % confirmReviewEveryRound == confirmReviewEveryRound-1;
	}
	
	public bool shouldRewardForReview() {
		string this_ver = OS_ClientVersion.instance.ClientVersion;
		BRANELORSysUtil.p("shouldConfirmReview: thisAppVer"+this_ver + " reviewed Ver:"+user_reviewed_version);
		// After a paid reward, user_reviewed_version is the client version plus the API tail,
		// which is never ordinally smaller than the bare version. This check and
		// shouldConfirmReview therefore stay false until the stored or the client version changes.
		return canShowConfirmReview() && string.CompareOrdinal(this_ver, user_reviewed_version)>0;
	}
	
	public IEnumerator coConfirmReviewIfNeeded() {
		if (shouldConfirmReview() && confirmReview == null) {
			confirmReview = (Instantiate(Resources.Load("UI/panel confirm review")) as GameObject).GetComponent<UIMCSMessageBox>();
			confirmReview.gameObject.SetActive(true);
			
			if (reward_coin>0f) {
				confirmReview.setText(
					TextManager.GetText("CONFIRM_REVIEW_TITLE").Replace("###", reward_coin.ToString(AppConfig.kScoreFormat)),
					TextManager.GetText("CONFIRM_REVIEW_BODY").Replace("###", reward_coin.ToString(AppConfig.kScoreFormat)),
					TextManager.GetText("CONFIRM_REVIEW_BTN_POSITIVE_TITLE"),
					TextManager.GetText("CONFIRM_REVIEW_BTN_NEGATIVE_TITLE")
				);
			} else {
				confirmReview.setText(
					TextManager.GetText("CONFIRM_REVIEW_NO_REWARD_TITLE"),
					TextManager.GetText("CONFIRM_REVIEW_NO_REWARD_BODY"),
					TextManager.GetText("CONFIRM_REVIEW_NO_REWARD_BTN_POSITIVE_TITLE"),
					TextManager.GetText("CONFIRM_REVIEW_BTN_NEGATIVE_TITLE")
				);
			}
			yield return StartCoroutine(confirmReview.show());
			
			if (confirmReview.dialogResult == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.yes) {
				// The reward timer starts 60 seconds out, so coRewardForReviewIfNeeded can pay
				// only after that delay.
				setRewardTimer(KDF_REVIEW_REWARD, 60);
				
				if (reward_coin>0f) {
					UIMCSMessageBox box = KKHomeTools.createMsgBox(
						TextManager.GetText("REVEIW_REWARD_INFO_TITLE"), 
						TextManager.GetText("REVEIW_REWARD_INFO_BODY"),
						TextManager.GetText("DIALOG_OK"), string.Empty);					
					yield return StartCoroutine(box.show());
					box.close();
				}
				
				Application.OpenURL(WWW.UnEscapeURL(url));
			}				
			confirmReview.close();
		}
	}
	
	public IEnumerator coRewardForReviewIfNeeded() {
		// The stored time defaults to DateTime.MaxValue, so no reward is requested until the
		// player has accepted the prompt.
		if (shouldRewardForReview() && System.DateTime.Now > getRewardTime(KDF_REVIEW_REWARD)) {	// 시간 초과함
			
			MCSWWW www = new MCSWWW(BRANELORServerUtil.instance.getURL_receive_reward("review"));
			yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
			
			if (www.wwwStatus == MCSWWW.WWW_STATUS.ok) {
				System.Collections.Hashtable rv = (System.Collections.Hashtable)DorroRix.MiniJSON.jsonDecode(www.www.text);
				GameProgressManager.GetInstance().syncResult(rv);
				
				user_reviewed_version = OS_ClientVersion.instance.ClientVersion + BRANELORServerUtil.instance.get_api_tail();
				// 60*60*24*365*10 is 315,360,000 seconds, about ten years, which fits in an int.
				// It blocks further requests whether or not the server call succeeded.
				setRewardTimer(KDF_REVIEW_REWARD, 60*60*24*365*10);	// 다음번만 허가.
			} else {
				setRewardTimer(KDF_REVIEW_REWARD, 60*60*24*365*10);	// 다음번만 허가.
			}			
		}		
	}
	
	public System.DateTime getRewardTime(string key) {
		if (rewardTimes == null) 
			rewardTimes = new System.Collections.Hashtable();
		// An unknown key is stored as MaxValue, so a time that was never set never counts as
		// passed.
		if (!rewardTimes.ContainsKey(key))
			rewardTimes.Add(key, System.DateTime.MaxValue);
		
		return (System.DateTime)rewardTimes[key];
	}	
			
	public void setRewardTimer(string key, int n) {
		setRewardTime(key, System.DateTime.Now.AddSeconds(n));
		// The time is stored as the DateTime.ToBinary long written as text, which
		// restoreRewardTimer parses back with FromBinary.
		PlayerPrefs.SetString(key, getRewardTime(key).ToBinary().ToString());
		PlayerPrefs.Save();
	}
	
	public void restoreRewardTimer(string key) {
		if (rewardTimes == null) 
			rewardTimes = new System.Collections.Hashtable();
			
		if (!PlayerPrefs.GetString(key, string.Empty).Equals(string.Empty)) {
			long dt = System.Convert.ToInt64(PlayerPrefs.GetString(key, string.Empty));
			rewardTimes[key] = System.DateTime.FromBinary(dt);
		} else {
			rewardTimes[key] = System.DateTime.MaxValue;
		}
	}		
	
	void setRewardTime(string key, System.DateTime val) {
		if (rewardTimes == null) 
			rewardTimes = new System.Collections.Hashtable();
		if (!rewardTimes.ContainsKey(key))
			rewardTimes.Add(key, System.DateTime.MaxValue);
		rewardTimes[key] = val;
	}
}
