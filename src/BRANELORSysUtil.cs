using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic; 
using System.IO;
using System.Security.Cryptography;
using System.Text.RegularExpressions;


 

public class BRANELORSysUtil : MonoBehaviour
{
    float ratio_w = 0;
	float ratio_h = 0;

    private static float original_designed_width = 960;
    private static float original_designed_height = 640;

    public static int nativeResoutionWidth = 480;
    public static int nativeResoltionHeight = 800;
    public static bool isIdiomIpad(){
      
        return false;
    }

	public static int toInt(System.Object n){
		return int.Parse(n.ToString());
	}

	public static float toFloat(Hashtable t, string key){
		if (t.ContainsKey (key)) {
			return float.Parse (t [key].ToString ());
		} else {
			Debug.LogError (t+" has no key:"+key);
			return float.NegativeInfinity;
		}
	}

	public static Rect fScreenRect(Rect r){
		return fScreenRect(r.x, r.y, r.width, r.height );
	}


	public static Rect fScreenRect(float tx, float ty, float tw,  float th ){
        float ratio = Screen.width / original_designed_width;// 960x640  
		float x = tx * ratio;
		float y = ty * ratio;
		float w = tw * ratio;
		float h =  th*ratio;
        return new Rect(x, y, w, h);
	}

	public static float f_x(float x){

		return Screen.width / original_designed_width * x;
	}

	public static float f_y(float y){
	
		return Screen.height / original_designed_height * y;
	}

	public static string getOS(){
    return "android";
	}

    public static string getCyronexOSCode() {        
        return "20";
    }

    public static Vector3 f_position(Vector3 pos, Camera fromCamera, Camera toCamera)
    {
        Vector3 screenPos = fromCamera.WorldToScreenPoint(pos);
        Vector3 worldPos = toCamera.ScreenToWorldPoint(screenPos);
        return worldPos;
    }

    public static string DecodeHtmlChars(string source)
    {
        string[] parts = source.Split(new string[] { "&#x" }, StringSplitOptions.None);
        for (int i = 1; i < parts.Length; ++i)
        {
            int index = parts[i].IndexOf(';');
            if (index < 0)
            {
                continue;
            }
            string unicodeChar = parts[i].Substring(0, index);
            try
            {
                int charValue = Convert.ToInt32(unicodeChar, 16);
                parts[i] = ((char)charValue) + parts[i].Substring(index + 1);
            }
            catch
            {
                //just keep going...
            }
        }

        return string.Join(string.Empty, parts);
    }


    public static string encodeUnicodeString(string source) {

        char[] values = source.ToCharArray();
        StringBuilder output = new StringBuilder();

        foreach (char letter in values)
        {
            int value = Convert.ToInt32(letter);

            if (value <= 127 && value >= 0)
            {
                output.Append(letter);
            }
            else
            {
                output.Append(String.Format("&#x{0:x4}; ", value).Trim());
            }
        }

        return output.ToString();
    }


    public static string encodeUnicodeStringU(string source)
    {

        char[] values = source.ToCharArray();
        StringBuilder output = new StringBuilder();

        foreach (char letter in values)
        {

            int value = Convert.ToInt32(letter);
            if (value <= 127 && value >= 0)
            {
                output.Append(letter);
            }
            else
            {
                output.Append(String.Format("\\U{0:x4}", value).Trim());
            }
        }
        
        return output.ToString();
    }


    public static string Md5Sum(string strToEncrypt)
    {
        System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);
	try{
		MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider ();
		byte[] hashBytes = md5.ComputeHash (bytes); 
		return BitConverter.ToString (hashBytes).Replace ("-", "").ToLower (); 
	}catch{
		throw;
	}
    }

    public static string genHash(string phrase) {
        return Md5Sum(AppConfig.kMD5Key + "|" + phrase);
    }


    public static void scheduleLocalNotification(int reqCode, string body, System.DateTime when)
    {
        scheduleLocalNotification(reqCode, body, when, string.Empty);
    }

    public static void scheduleLocalNotification(int reqCode, string body, System.DateTime when, string noti_type)
    {
        LocalNotiUtil.scheduleLocalNotification(reqCode, string.Empty, body, when);
    }


    public static void clearNotification()
    {

    }

    public static bool needAssistantForBeginner()
    {
        int runCount = UnityEngine.PlayerPrefs.GetInt("DF_NEED_ASSISTANT_RUN_COUNT", 0);
        runCount++;
        if (runCount > 2)
        {
            return false;
        }
        UnityEngine.PlayerPrefs.SetInt("DF_NEED_ASSISTANT_RUN_COUNT", runCount);
        UnityEngine.PlayerPrefs.Save();
        return true;
    }

    public static bool needOpenCoachMark()
    {

        int opened = UnityEngine.PlayerPrefs.GetInt("DF_COACH_MARK_OPEND", 0);
        if (opened == 0)
        {
            UnityEngine.PlayerPrefs.SetInt("DF_COACH_MARK_OPEND", 1);
            UnityEngine.PlayerPrefs.Save();
            return true;
        }
        return false;
    }
    
    public static GameObject makeChild(GameObject child, GameObject parent) {
        child.transform.parent = parent.transform;
        return child;
    }

    public static T instantiateChildCenter<T>(GameObject child, GameObject parent) where T : Component{ 
        GameObject go;
        if (child.GetComponent<PoolableObject>() != null)
        {
            go = ObjectPoolController.Instantiate(child);
        }
        else {
            go = GameObject.Instantiate(child) as GameObject;
        }
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
		return (T)go.GetComponent(typeof(T));
    }

    public static Vector3 vec3Clamp(Vector3 val, Vector3 min, Vector3 max) {
        return new Vector3(Mathf.Clamp(val.x, min.x, max.x), Mathf.Clamp(val.y, min.y, max.y), Mathf.Clamp(val.z, min.z, max.z));
    }

    public static string getTHtail(int n) {
        if (n == 1) 
            return TextManager.GetText("RANK_IN_POSITION_1ST");
        if (n == 2) 
            return TextManager.GetText("RANK_IN_POSITION_2ND");
        if (n == 3) 
            return TextManager.GetText("RANK_IN_POSITION_3RD");
        return TextManager.GetText("RANK_IN_POSITION_OTHER");
    }

    

    public static DateTime UnixTimeStampToDateTime(double unixTimeStamp)
    {
        // Unix timestamp is seconds past epoch
        System.DateTime dtDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        dtDateTime = dtDateTime.AddSeconds(unixTimeStamp);
        return dtDateTime;
    }

    public static double DateTimeToUnixTime(DateTime dateTime)
    {
        DateTime dtDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        TimeSpan uTDifference = dateTime - dtDateTime;
        double uTtime = (double)(uTDifference.TotalSeconds);

        return uTtime;
    }


	public static bool isEditor(){
		#if UNITY_EDITOR
		bool isEditor = true;
		#else
		bool isEditor = false;
		#endif
		return isEditor;
	}


    public static void p(object message)
    {
        UnityEngine.Debug.Log(message);
    }


    public static IEnumerator coLoadImgFromWWWAndSaveToCache(string url, string cachefilenm, bool isBinary = false ){
        string cacheFileNm = "file://"+cachefilenm;
		WWW www = new WWW(cacheFileNm);
        yield return www;
        if(www.error != null){
		    www = new WWW(url); 
			yield return www;
			if(www.error == null && www.texture.width> 8){ 
				print("save to cache:"+cachefilenm);
					if(isBinary){
						File.WriteAllBytes(cachefilenm, www.bytes);
					}else{
	            		File.WriteAllBytes(cachefilenm, www.texture.EncodeToPNG());
					}
        	}
		}
    }


    public static IEnumerator saveScreenshotToDoccuments(){
		Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		yield return new WaitForEndOfFrame();

		tex.ReadPixels (new Rect(0,0, Screen.width, Screen.height), 0,0,false);
		tex.Apply();
		byte[] bytes = tex.EncodeToPNG();
		GameObject.Destroy(tex);
		string path = System.IO.Path.Combine (Application.persistentDataPath, "app_screenshot.png");
		File.WriteAllBytes(path, bytes);
	}

	public static IEnumerator saveScreenshotThumbnailToDoccuments(){
		Texture2D screenshot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true); 

		yield return new WaitForEndOfFrame();
		screenshot.ReadPixels (new Rect(0,0, Screen.width, Screen.height), 0,0);
		screenshot.Apply();		
		Texture2D newScreenshot= ScaleTexture(screenshot, 120, 120);

		byte[] bytes = newScreenshot.EncodeToPNG();
		string path = System.IO.Path.Combine (Application.persistentDataPath, "app_screenshot_thumb.png");

		File.WriteAllBytes(path, bytes);
		GameObject.Destroy(screenshot);
		GameObject.Destroy(newScreenshot);

	}

	public static Texture2D ScaleTexture(Texture2D source,int targetWidth,int targetHeight ) {
		Texture2D result=new Texture2D(targetWidth,targetHeight,source.format,true);
		Color[] rpixels=result.GetPixels(0);
		float incX=(1.0f / (float)source.width)*((float)source.width/targetWidth);
		float incY=(1.0f / (float)source.height)*((float)source.height/targetHeight);
		for(int px=0; px<rpixels.Length; px++) 
		{
			rpixels[px] = source.GetPixelBilinear(incX*((float)px%targetWidth), incY*((float)Mathf.Floor(px/targetWidth)));
		}
		result.SetPixels(rpixels,0);
		result.Apply();
		return result;
	}


	public static void showInlineWebView(string url, int x, int y, int width, int height, Vector2 bounds){
		string openurl = url;
		print ("DisplayMetricsAndroid.Density:"+DisplayMetricsAndroid.Density);
		print ("DisplayMetricsAndroid.DensityDPI:"+DisplayMetricsAndroid.DensityDPI);
		print ("DisplayMetricsAndroid.WidthPixels:"+DisplayMetricsAndroid.WidthPixels);
		print ("DisplayMetricsAndroid.HeightPixels:"+DisplayMetricsAndroid.HeightPixels);
		print ("DisplayMetricsAndroid.XDPI:"+DisplayMetricsAndroid.XDPI);
		print ("DisplayMetricsAndroid.ScaledDensity:"+DisplayMetricsAndroid.ScaledDensity);
		print ("DisplayMetricsAndroid.XDPI:"+DisplayMetricsAndroid.XDPI);
		print ("DisplayMetricsAndroid.YDPI:"+DisplayMetricsAndroid.YDPI);
		print ("Screen.width :"+Screen.width);
		print ("Screen.height :"+Screen.height);

		float d = Mathf.Floor(getScreenDensity());
		print ("d: "+d);
		print ("open  showInlineWebView url:" + openurl );
		print ("xywh:"+x+","+(Screen.height-y)+","+width+","+(-1*height));
        EtceteraAndroid.inlineWebViewShow(openurl, (int)(x / d), (int)((Screen.height - y) / d), (int)(width / d), (int)(-1 * height / d));
	}

	public static void hideInlineWebView(){
		EtceteraAndroid.inlineWebViewSetFrame(0, 0,  0, 0);
	}

	public static GameProgressManager.PRICE_TYPE ToPriceType(string prty){
		return (GameProgressManager.PRICE_TYPE)(System.Enum.Parse (typeof(GameProgressManager.PRICE_TYPE), prty));
	}


    public static void restoreInlineWebView(int x, int y, int width, int height) {
        float d = getScreenDensity();
        EtceteraAndroid.inlineWebViewSetFrame((int)(x / d), (int)((Screen.height - y) / d), (int)(width / d), (int)(-1 * height / d));
    }

	public static void closeInlineWebView(){

		EtceteraAndroid.inlineWebViewClose();			
	}

	public static string getISOSysLang(){
		if(Application.systemLanguage.ToString().Equals("Korean")){
			return "ko";
		}else if(Application.systemLanguage.ToString().Equals("Japanese")){
		return "ja";
		}else if(Application.systemLanguage.ToString().Equals("Chinese")){
		return "zh";
		}else{	
		return "en";
		}			
	}



	public static bool canOpenCyronexApp(){
			var OSapp = GameProgressManager.GetInstance ().CyronexApp [getOS ()] as Hashtable;
			var openurl = OSapp ["open_url"] as string;
			return openurl!=null && GameProgressManager.GetInstance().isLivedVersion();
	}

	public static string getOSVer() {
		Match m = Regex.Match (SystemInfo.operatingSystem, @"([0-9\.]{3,})", RegexOptions.IgnoreCase);
		if (m.Success) {
			return m.Groups [1].Value;
		}
		return "0";
	}

	public static string getOSMajorVer() {
		Match m = Regex.Match (getOSVer(), @"([0-9]{1,})", RegexOptions.IgnoreCase);
		if (m.Success) {
			return m.Groups [1].Value;
		}
		return "0";
	}


	public static string GetMacAddress() {
		string res = SystemInfo.deviceUniqueIdentifier.Replace ("-", string.Empty);

		if (res.Length >= 12) {
			return res.Substring (0, 12);
		}
		return res;
    }


	public static float getScreenDensity(){
		return DisplayMetricsAndroid.Density;
    }

    public static void playSafe(string audioID) {
		if(FindObjectOfType(typeof(AudioController))!=null && audioID!=null && !audioID.Equals(string.Empty)){
			AudioController.Play(audioID);
		}
    }

    public static void getCurrentResultion() {
        nativeResoutionWidth = Screen.currentResolution.width;
        nativeResoltionHeight = Screen.currentResolution.height;
        print("screen resolution " + nativeResoutionWidth + "," + nativeResoltionHeight);
    }

    public static T createUI<T> (string ui_name) where T:Component {
		GameObject o = Resources.Load("UI/"+ui_name+" "+getUIsuffix()) as GameObject;
		if(o!=null){
			return  ((GameObject)GameObject.Instantiate(o)).GetComponent(typeof(T)) as T;
        }else{
			o = Resources.Load("UI/"+ui_name) as GameObject;
		}
		if (o != null) {

			return ((GameObject)GameObject.Instantiate(o)).GetComponent(typeof(T)) as T;    
        } else {
			Debug.LogWarning("UI:" + ui_name + "  not found");
			return null;
		}
       
    }

    public static void deleteChildren<T>(Transform parent) where T : Component {
        var children = parent.GetComponentsInChildren<T>();
            for (int i = children.Length - 1; i >= 0; --i)
            {
                if (children[i].transform != parent) // remove not self
                {
                    Destroy(children[i].gameObject);
                }
            }
    }

    public static T createCenteredChild<T>(Transform parent, GameObject childrenPrefab) where T : Component {
        GameObject gameObj = Instantiate(childrenPrefab) as GameObject;
        gameObj.transform.parent = parent;
		gameObj.transform.localScale = Vector3.one;
        gameObj.transform.localPosition = Vector3.zero;
        gameObj.transform.localRotation = Quaternion.identity;
		return (T)gameObj.GetComponent(typeof(T));
    }

    public static string getLocale() {
        string locale = Cyronex_Android.getLanguageLocale();
        print("Locale : " + locale);
        if (locale.Equals("zh-TW")) {
            locale = "zh-HK";
        }
        if (!locale.Equals("zh-HK") && !locale.Equals("zh-CN")
            && !locale.Equals("en-US")) {
        
            locale = "en-US";
        }

        return locale;
    }

    public static string todayStr()
    {
        return String.Format("{0:yyyy-MM-dd}", System.DateTime.Now);
    }


    public static string GetStreamingAssetsPath()
    {
        string jar = "jar:file://" + Application.dataPath + "!/" + "assets";
       		return jar;
        
    }

	public static string getUIsuffix() {
        if (Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown)
        {
            return "por";
        }
		return "lan";
	}

}


public static class StackExtension {
    public static T Remove<T>(this Stack<T> stack,T element) {
        if (stack.Count == 0)
            return default(T);
        T c = stack.Pop();
        if (c.Equals(element))
            return c;
        T res = Remove<T>(stack, element);
        stack.Push(c);
        return res;
    }
}
