/*
 * Static bridge to a Java singleton. The static constructor fetches the instance once when running
 * on Android, and each getter calls a Java method by name. On other platforms the getters return
 * an empty string, or `AppConfig.EditorLocale` for the locale.
 */
using UnityEngine;

public class Cyronex_Android
{
    static AndroidJavaObject _cyronexPlugin;

    static Cyronex_Android()
    {
        // Off Android `_cyronexPlugin` stays null, which is why every getter checks the platform
        // before using it.
        if (Application.platform != RuntimePlatform.Android) return;

        using (var pluginClass = new AndroidJavaClass("com.dorrorix.CyronexManager")) {
            Debug.Log("pluginClass:"+pluginClass);
            _cyronexPlugin = pluginClass.CallStatic<AndroidJavaObject>("getInstance");
        }
    }

    // METHOD PACKAGING


    public static string getAppId()
    {
        if (Application.platform != RuntimePlatform.Android) return string.Empty;

        return _cyronexPlugin.Call<string>("getAppId");
    }

    public static string get_cross_shock_user_key()
    {
        if (Application.platform != RuntimePlatform.Android) return string.Empty;

        return _cyronexPlugin.Call<string>("getCrossShockUserKey");
    }  

    public static string getLanguageLocale()
    {

        if (Application.platform != RuntimePlatform.Android) return AppConfig.EditorLocale;

        return _cyronexPlugin.Call<string>("getLanguageLocale");
    }      

}
