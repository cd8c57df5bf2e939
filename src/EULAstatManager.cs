/*
 * Tracks whether the user agreed to the EULA version in the static eula Hashtable, storing
 * agreement per version in PlayerPrefs. When eula is null, agreement counts as given and nothing
 * needs showing.
 */
using UnityEngine;
using System.Collections;

public class EULAstatManager : MonoBehaviour {
	public static Hashtable eula = null;

	/// <summary>
	/// Needs eula to be set with a "ver" entry, since the version is part of the key.
	/// </summary>
	public static string getEULA_PrefKey(){
		return "DF_EULA_AGREED_" + eula["ver"].ToString();
	}

	public static bool isEulaAgreed(){

		if(eula == null){
			return true;
		}

		//check eula_agreed_key = eula["ver"] 1이면 동의 한것임.
		int eulaAgreed = PlayerPrefs.GetInt(getEULA_PrefKey(),0);

		if(eulaAgreed == 1){
			return true;
		}else{
			return false;
		}
	}

	public static bool isEulaContentNeedChange(){
		// Otherwise, true whenever the version differs from the built-in default.
		if(eula == null) return false;

		if(AppConfig.IXVOVAN_EULA_DEFAULT_VER.Equals(eula["ver"].ToString())){
			return false;
		}else{
			return true;
			//EULA 기본파일과 다른경우 무조건 동의 받기
		}
	}

	public static void setEulaAgreed(bool agreed){ 
		print("set eula agreed");
		// Stored as 1 for agreed and 0 otherwise, matching the check in isEulaAgreed.
		PlayerPrefs.SetInt(getEULA_PrefKey(), agreed?1:0);

		PlayerPrefs.Save();
	}

	public static bool shouldShowEULA(){
		if (eula == null)
			return false;

		// Only a lived version can show the EULA.
		if (!GameProgressManager.GetInstance ().isLivedVersion ()) {
			BRANELORSysUtil.p (">>>>>>>>>>>>>>>>>>>>>     not lived: shouldShowEA false");
			return false;
		}

		//서버에서 내려오는 eula.active 값,,, 올바른 값 셋팅되어있는지 확인하면서 진행
		bool eula_active = false;
		Hashtable active = eula["active"] as Hashtable;

		// True only when the current OS's entry in the "active" table is true and this version is
		// not yet agreed; a missing or non-table "active" entry gives false.
		if(active != null && active is Hashtable){
			eula_active = System.Convert.ToBoolean(active[BRANELORSysUtil.getOS()]);
			BRANELORSysUtil.p("eula[active]" + eula_active);
			if(eula_active && !isEulaAgreed()){
				return true;
			}else{
				return false;
			}
		}

		return false;
	}
}
