/*
 * Sets the SecuredPlayerPrefs secret key during Awake.
 */
using UnityEngine;

public class BRANELORLoadFirst : MonoBehaviour 
{
	void Awake()
	{
		SecuredPlayerPrefs.SetSecretKey(AppConfig.PLAYER_PREF_ENC_KEY);
	}
}
