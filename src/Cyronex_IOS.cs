using UnityEngine;
using System.Runtime.InteropServices;

/// <summary>
/// Gets the app id from a native function linked into the iOS player, and returns an empty string
/// on any other platform.
/// </summary>
public class Cyronex_IOS : MonoBehaviour {
	[DllImport ("__Internal")] 
	private static extern string _getAppid ();

    public static string getAppId(){
        
        if (Application.platform != RuntimePlatform.IPhonePlayer) return string.Empty;
		print("getAppId");

        
		return _getAppid();
    }

	
}
