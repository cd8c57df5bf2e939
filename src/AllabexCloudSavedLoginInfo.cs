/*
 * Keeps the remembered login ID, password and auto-login flag as persistent values on a singleton.
 * Clearing or resetting auto-login also sets the current user's name to null, so isAuthenticated
 * then reports false.
 */
using UnityEngine;

public class AllabexCloudSavedLoginInfo : DorroRix.MonoSingletonBase<AllabexCloudSavedLoginInfo> {
	public BRANELORPersistentString savedID;
	public BRANELORPersistentString savedPasswd;
	
	public BRANELORPersistentInt isAutoLogin;

	public static bool shouldAudoLogin() {
		return instance.isAutoLogin.val == 1;
	}
	
	public static void clear() {
		instance.savedPasswd.val = string.Empty;
		instance.isAutoLogin.val = 0;
		AllabexCloudUser.Me.name = null;
	}

	public static void resetAutoLogin () {
		instance.isAutoLogin.val = 0;
		AllabexCloudUser.Me.name = null;
	}
}
