/*
 * When the low-performance option is set, turns ambient light white, disables the assigned light
 * and destroys its own object.
 */
using System.Security.Cryptography;
using System.Xml.Serialization;
using UnityEngine;

public class RunmodeOption : MonoBehaviour {
	public Light light;
	
	// Use this for initialization
	void Awake () {
		bool optionLowOp = UserPrefsManager.getOptionLowOp();
		if(optionLowOp){
			RenderSettings.ambientLight = Color.white;
			light.enabled = false;
            GameObject.Destroy(gameObject);
		}  
	}
}
