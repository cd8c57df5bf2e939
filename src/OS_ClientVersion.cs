/// <summary>
/// The version of this build. The server gets it with the "a" tail (ver=1.0.0a), the update check
/// compares it with the notice host's version page, the review reward with the reviewed version.
/// </summary>
public class OS_ClientVersion
{
	const string kClientVersion = "1.0.0";

	static OS_ClientVersion _instance;

	public static OS_ClientVersion instance {
		get {
			if (_instance == null) _instance = new OS_ClientVersion();
			return _instance;
		}
	}

	public string ClientVersion {
		get { return kClientVersion; }
	}
}
