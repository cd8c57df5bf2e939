using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using DorroRix;


namespace PriveNia {
	[System.Serializable]
	public class LeaderboardInfo {
		public string attr;
		public string leaderboardName;
		public int highScore;
	}
	[System.Serializable]
	public class PendingScoreSubmitInfo {
		public int leaderboardIndex;
		public int score;
		public bool isPending;
		
		public void clear(){
			this.leaderboardIndex = -1;
			this.score = 0;
			this.isPending = false;
		}
		
		public void setPendingInfo(int leaderboardIndex,int score){
			this.leaderboardIndex = leaderboardIndex;
			this.score = score;
			this.isPending = true;
		}
	}
	public class AllabexCloudLeaderboardManager : MonoSingletonBase<AllabexCloudLeaderboardManager> {
		
		public PendingScoreSubmitInfo pendingInfo;
		public List<LeaderboardInfo> leaderboardLists;
		
		bool isSendingPedning;
		
		public void OnEnable(){
			AllabexCloudEvent.OnLogin += HandleOnLogin;
		}
		
		void HandleOnLogin ()
		{
			foreach(LeaderboardInfo lbInfo in leaderboardLists) {
				AllabexCloudUserInfo myPlayer = AllabexCloudUser.Me;
				var userFields = typeof(AllabexCloudUserInfo).GetFields().Where(f => f.IsPublic);
				
				foreach (FieldInfo f in userFields) {
					if(f.Name.Equals(lbInfo.attr)) {
						

						lbInfo.highScore = (f.GetValue(myPlayer) != null ? int.Parse(f.GetValue(myPlayer).ToString()) : 0);
					}
				}
			}
			
			if(pendingInfo.isPending){
				int current_score = Mathf.Max (pendingInfo.score, AllabexCloudLeaderboardManager.instance.leaderboardLists[pendingInfo.leaderboardIndex].highScore);
				int delta = current_score - AllabexCloudLeaderboardManager.instance.leaderboardLists[pendingInfo.leaderboardIndex].highScore;
				if(delta > 0) {
					AllabexCloud.instance.doChangeAttrib(AllabexCloudUser.Me.sid,AllabexCloudLeaderboardManager.instance.leaderboardLists[pendingInfo.leaderboardIndex].attr,delta,delegate(Hashtable r) {
						int value = int.Parse(r["value"] as string);
						
						AllabexCloudLeaderboardManager.instance.leaderboardLists[pendingInfo.leaderboardIndex].highScore = value;

						AllabexCloudUserInfo myPlayer = AllabexCloudUser.Me;
						var userFields = typeof(AllabexCloudUserInfo).GetFields().Where(f => f.IsPublic);
						
						foreach (FieldInfo f in userFields) {
							if(f.Name.Equals(AllabexCloudLeaderboardManager.instance.leaderboardLists[pendingInfo.leaderboardIndex].attr)) {
								f.SetValue(myPlayer,value);
							}
						}

						pendingInfo.clear();
						AllabexCloudUtil.alert(TextManager.GetText("ALLABEX_CLOUD_SCORE_SUBMIT_SUCCEEDED")); //Score uploaded successfully.
					},delegate(string err_id,string err_desc) {
					},false);
				} else {
					pendingInfo.clear();
				}
			}
		}
		
		public void OnDisable(){
			AllabexCloudEvent.OnLogin -= HandleOnLogin;
		}
		
		public static string getAttr(int index){
			return AllabexCloudLeaderboardManager.instance.leaderboardLists[index].attr;
		}
		
		public static string getLeaderboardName(int index){
			return TextManager.GetText(AllabexCloudLeaderboardManager.instance.leaderboardLists[index].leaderboardName);
		}
		
		public IEnumerator sendScore(int index,int score){
			pendingInfo.clear ();
			MonoBehaviour.print("sendScore" + index + "," + score);
			if(MonoSingletonBase<AllabexCloudUser>.instance.isAuthenticated()) {
				int current_score = Mathf.Max (score, AllabexCloudLeaderboardManager.instance.leaderboardLists[index].highScore);
				int delta = current_score - AllabexCloudLeaderboardManager.instance.leaderboardLists[index].highScore;
				if(delta > 0) {
					AllabexCloud.instance.doChangeAttrib(AllabexCloudUser.Me.sid,AllabexCloudLeaderboardManager.instance.leaderboardLists[index].attr,delta,delegate(Hashtable r) {
						int value = int.Parse(r["value"] as string);
						
						AllabexCloudLeaderboardManager.instance.leaderboardLists[index].highScore = value;
						
						AllabexCloudUserInfo myPlayer = AllabexCloudUser.Me;
						var userFields = typeof(AllabexCloudUserInfo).GetFields().Where(f => f.IsPublic);
						
						foreach (FieldInfo f in userFields) {
							if(f.Name.Equals(AllabexCloudLeaderboardManager.instance.leaderboardLists[index].attr)) {
								f.SetValue(myPlayer,value);
							}
						}
					},delegate(string err_id,string err_desc) {
						// Kept as pending, so the next sign-in sends it again.
						pendingInfo.setPendingInfo(index,score);
					},false);
				}
			}
			else {
				pendingInfo.setPendingInfo(index,score);
				
				UIMCSMessageBox box = BRANELORSysUtil.createUI<UIMCSMessageBox>("Panel Allabex Cloud Signup Prompt");
				yield return StartCoroutine(box.show());
				
				UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT result = box.dialogResult;
				box.close();
			}
			
			yield return null;
		}
	}
}
