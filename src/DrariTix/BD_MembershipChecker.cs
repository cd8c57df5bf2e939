/*
 * Re-checks membership whenever WebviewManager raises onMembershipStateChanged. checkLogin
 * requests the check_uuid URL and decodes the JSON reply; for a registered user it copies
 * member_id into BD_User and marks the profile incomplete when any of three contact fields is the
 * literal string "null".
 */
using System.Collections;
using DorroRix;
using System.Collections.Generic;
using UnityEngine;
namespace DrariTix{
public class BD_MembershipChecker : MonoSingletonBase<BD_MembershipChecker> {
	public bool emulateNotSignedup ;
	
	public BD_MembershipChecker(){
		
	}
	
	private void OnEnable(){
		WebviewManager.onMembershipStateChanged += HandleonMembershipStateChanged;
	}
	
	void HandleonMembershipStateChanged ()
	{
		StartCoroutine(checkLogin()) ;
	}
	
	private void OnDisable(){
		WebviewManager.onMembershipStateChanged -= HandleonMembershipStateChanged;
	}
	
	public IEnumerator checkLogin(){		
		MCSWWW www = 		
				new MCSWWW(WebviewManager.instance.getURL(WebviewManager.COMMAND.check_uuid)) ;

		yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www)) ;
		// A failed request leaves isRegisterd and isFillAllInfomation as they were.
		if(www.wwwStatus == MCSWWW.WWW_STATUS.ok){	
			print("check_uuid : "+www.www.text) ;
			Hashtable map = MiniJSON.jsonDecode(www.www.text) as Hashtable ;
			// A missing result key, or any value other than boolean true, counts as not
			// registered.
			WebviewManager.instance.isRegisterd = map.ContainsKey("result") && map["result"].Equals(true);
			if(WebviewManager.instance.isRegisterd){
				BD_User.instance.userInfo.uid = (map["data"] as Hashtable)["member_id"] as string ;
				if((map["data"] as Hashtable)["member_qq"] as string == "null" || (map["data"] as Hashtable)["member_wechat"] as string == "null" || (map["data"] as Hashtable)["member_parent_phone"] as string == "null"){
					WebviewManager.instance.isFillAllInfomation = false ;
				}else{
					WebviewManager.instance.isFillAllInfomation = true ;
				}
			}

			ResultLogger.logHashtable(map) ;
		}
	}
}
}
