using UnityEngine;

/// <summary>
/// The guest account kept on this device (uid, name, photo URL) and whether a guest session or a
/// guest-to-account migration is under way. Kept in PlayerPrefs, so a migration begun before the
/// title scene reloads is still pending when the login runs. Ending a migration forgets the guest.
/// </summary>
public class OS_GuestUserManager
{
	const string kGuestUid = "DF_GUEST_UID";
	const string kGuestName = "DF_GUEST_NAME";
	const string kGuestProfileUrl = "DF_GUEST_PROFILE_URL";
	const string kGuestLogin = "DF_GUEST_LOGIN";
	const string kInMigration = "DF_GUEST_IN_MIGRATION";

	static OS_GuestUserManager _instance;

	public static OS_GuestUserManager instance {
		get {
			if (_instance == null) _instance = new OS_GuestUserManager();
			return _instance;
		}
	}

	public string uid {
		get { return PlayerPrefs.GetString(kGuestUid, string.Empty); }
	}

	public string name {
		get { return PlayerPrefs.GetString(kGuestName, "Guest"); }
	}

	public string profile_url {
		get { return PlayerPrefs.GetString(kGuestProfileUrl, string.Empty); }
	}

	public bool isGuestLogin {
		get { return PlayerPrefs.GetInt(kGuestLogin, 0) == 1; }
	}

	public bool isInMigration {
		get { return PlayerPrefs.GetInt(kInMigration, 0) == 1; }
	}

	public void setMigrationBegin()
	{
		PlayerPrefs.SetInt(kInMigration, 1);
		PlayerPrefs.Save();
	}

	public void setMigrationEnd()
	{
		PlayerPrefs.DeleteKey(kInMigration);
		PlayerPrefs.DeleteKey(kGuestLogin);
		PlayerPrefs.DeleteKey(kGuestUid);
		PlayerPrefs.DeleteKey(kGuestName);
		PlayerPrefs.DeleteKey(kGuestProfileUrl);
		PlayerPrefs.Save();
	}
}
