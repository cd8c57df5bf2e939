/*
 * On Start, logs the build's server mode flags and the login server address with its shared host
 * part removed, so a build's configuration can be checked.
 */
using UnityEngine;

public class BRANELOR_ProjectConfDebug : MonoBehaviour {
	public BRANELOR_ProjectConfDebug() {
		
	}
	
	// Use this for initialization
	void Start () {
		printBuildInfo();
	}
	
	void printBuildInfo() {
		print("DEV_SERVER_MODE:" + AppConfig.DEV_SERVER_MODE);
		print("LIVE MODE STAGE:" + AppConfig.STAGE_SERVER_MODE);
		print("is Live Mode:" + BRANELORServerUtil.isLiveMode());
		print("isSandBox:" + AppConfig.isSandBox);		
		print("use expansion:" + AppConfig.useExpansion);
		print("override maintenance:" + AppConfig.overrideMaintenance);
		print("connect server:" + BRANELORServerUtil.instance._login_server.Replace("game-server.example", string.Empty));
	}
}
