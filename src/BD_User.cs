/*
 * Holds the signed-in user's info and persists it as a serialized string in _userinfo. Start
 * restores it, save writes it back, and isSignedIn requires a non-null, non-empty uid.
 */
using UnityEngine;
using KGFUtils;

public class BD_User : MonoBehaviour {
	
	public static BD_User instance;
	public BDUserInfo userInfo;
	public BRANELORPersistentString _userinfo;
	
	public bool isSignedIn(){return userInfo.uid!=null && !userInfo.uid.Equals(string.Empty);}
	
	void Awake(){instance=this;	}
	
	// Use this for initialization
	void Start () {
		restore();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void save(){
		this._userinfo.val=DorroRix.SerializationUtil.serialize<BDUserInfo>(userInfo);
	}
	public void restore(){
		// An empty stored string leaves userInfo exactly as it was set in the inspector.
		if (_userinfo.val != string.Empty) {
			userInfo = DorroRix.SerializationUtil.deserialize<BDUserInfo>(_userinfo.val);
		}
		
	}
	
}

[System.Serializable]
public class BDUserInfo{
	public string uid;
	public string deviceID;	
}
