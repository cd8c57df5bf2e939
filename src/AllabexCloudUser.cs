/*
 * Holds the signed-in player's account record in a singleton and decides whether the player counts
 * as logged in.
 */
using UnityEngine;
using System;
using DorroRix;

public class AllabexCloudUser : MonoSingletonBase<AllabexCloudUser> {
	
	public AllabexCloudUserInfo me;
	
   	/// <summary>
   	/// A player counts as logged in only with a non-empty name and email_verified equal to 1. A
   	/// null or empty name, or an email_verified other than 1, fails.
   	/// </summary>
   	public bool isAuthenticated() {
     	return (me.name != null) && (me.name != string.Empty) && me.email_verified.Equals(1);
    }
	
	public static AllabexCloudUserInfo Me {
		get { return instance.me;  }
	}
}

[Serializable]
public class AllabexCloudUserInfo {
	public int phone_verified;
	public int email_verified;
	public string head;
	public long login_time;
	public long regist_time;
	public string sid;
	public int cash;
	public int level;
	public string email;
	public string msg_id;
	public string phone;
	public int exp;
	public string name;
	public int game_high_score;
}
