/*
 * Scene-wide singleton holding the inviter, the requested commander and a helper user; reset
 * clears the request and the invite but keeps helperUser.
 */
using UnityEngine;

public class OS_RequestCommander : MonoBehaviour {
	public static OS_RequestCommander instance;
	public OS_InviteUser inviteUser;
	public OS_PD_CommanderInfo requestCommander;
	public bool createOnGameStart;
	public OS_HelperUser helperUser;
	void Awake() {
		instance = this;
	}
	public void reset() {
		requestCommander = null;
		inviteUser = null;
	}
}
[System.Serializable]
public class OS_InviteUser {
	public string invite_uid;
	public string invite_name;
	public string invite_profile_url;
}
[System.Serializable]
public class OS_HelperUser {
	public string uid;
	public string name;
	public string profile_url;
}
