/*
 * Runs the start scene. It plays a timed splash of fading logo panels, then fetches a remote info
 * JSON. From that JSON it loads an info asset bundle, parses the bundle's song, daily quest,
 * achievement and trophy tables into lists on a game data resource, and loads the tutorial or
 * title scene. The JSON's version string is compared with the one kept in PlayerPrefs: on a change
 * the newly named bundle is loaded, and only once that succeeds are the JSON's settings written to
 * PlayerPrefs. An unchanged version, a failed fetch or a failed new bundle falls back to the
 * bundle URL and version stored earlier, and when no bundle can be had a message box offers a
 * retry that restarts the whole fetch. A separate Android expansion file path, guarded by
 * AppConfig.useExpansion, waits for the main expansion file and loads it before moving on.
 */
using System;
using DorroRix;
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;
using System.Collections.Generic;

/// <summary>
/// Lives in the start scene; Awake, Start and the StartSplash coroutine run in that order, and
/// every later step is reached through coroutines and callbacks started from StartSplash.
/// </summary>
public class StartSceneController : MonoBehaviour
{

	/// <summary>
	/// Shown first and faded by OnFadeOutUpdate1; Awake hides the panel assigned here and points
	/// this field at panelPublisher_1's panel instead.
	/// </summary>
	public UIPanel panelKakao;
	/// <summary>
	/// Cleared to null in Awake after its panel is moved into panelKakao, so each null-guarded step
	/// for it in Awake, Start and StartSplash is skipped.
	/// </summary>
	public UIPanel panelPublisher_1;
	public UIPanel panelPublisher_2;
	/// <summary>
	/// Kept inactive during the logo fade and turned on 1.25 s after the first panel starts fading
	/// out.
	/// </summary>
	public UIPanel panelLoading;

	/// <summary>
	/// Played at the start of the splash, and again with the second logo when panelPublisher_1 is
	/// set.
	/// </summary>
	public AudioSource splash_audio;

	/// <summary>
	/// Scene names passed to Application.LoadLevel by doNextScene, chosen by
	/// OS_GameUtil.shouldStartTutorial.
	/// </summary>
	public string tutorialScene;
	public string titleScene;
	/// <summary>
	/// Each is created by doFirstLoadPrefabs unless an object with the same name already exists.
	/// </summary>
	public GameObject[] firstLoadPrefabs;

	/// <summary>
	/// Fetched by LoadBasicDataHandler with a random query parameter appended; the response must
	/// parse to a JSON object holding a version key and the bundle keys read there.
	/// </summary>
	public string infoJsonURL;
	
	void Awake()
	{
		// Requests 60 frames per second for the app as a whole.
		Application.targetFrameRate = 60;

		// Back for a new game: the kept game state goes, so what the first start builds is built again.
		if (GameProgressManager.GetInstance().NeedResetGame) {
			if (RemoteLevelLoadManager.instance != null) Destroy(RemoteLevelLoadManager.instance.gameObject);
			Destroy(GameProgressManager.GetInstance().gameObject);
		}

		// The originally assigned panel is hidden, then the field is repointed, so everything
		// below that uses panelKakao fades the publisher_1 panel.
		panelKakao.gameObject.SetActive(false);
				// 스토어용 카톡 -> 퍼블리셔 로고
		panelKakao = panelPublisher_1;
		// From here on panelPublisher_1 is null and nothing in this class sets it again, so the
		// branches guarded by it do not run.
		panelPublisher_1 = null;

		MonoBehaviour.print ("BD_PAY_PLAYCN");
		
		ImmersiveMode.AddCurrentActivity ();

		BRANELORSysUtil.getCurrentResultion();

		// Made here in Awake so the objects exist before Start and the splash coroutine run.
		doFirstLoadPrefabs();

		// Of the three guarded blocks, only panelKakao (now the publisher_1 panel) becomes visible
		// at full alpha; panelPublisher_2 is activated but left transparent until StartSplash
		// fades it in.
		if (panelKakao != null) {
			panelKakao.gameObject.SetActive (true);
			panelKakao.alpha = 1;
		}

		if (panelPublisher_1 != null) {
			panelPublisher_1.gameObject.SetActive (true);
			panelPublisher_1.alpha = 0;
		}

		if (panelPublisher_2 != null) {
			panelPublisher_2.gameObject.SetActive (true);
			panelPublisher_2.alpha = 0;
		}
		
	}

	/// <summary>
	/// Instantiate names the copy with a "(Clone)" suffix, so renaming it to the prefab's name lets
	/// the GameObject.Find check match it on a later run and no second copy is made; a null entry
	/// in the array throws on p.name.
	/// </summary>
	private void doFirstLoadPrefabs()
	{
		foreach(GameObject p in firstLoadPrefabs){
			if(GameObject.Find(p.name) == null){
				GameObject obj =  Instantiate(p) as GameObject;
				obj.name = p.name;
			}
		}
	}
	
	// Use this for initialization
	void Start()
	{
		// Alphas are set again, as in Awake, so the first frame of the splash shows only the first
		// logo panel.
		panelKakao.alpha = 1;

		if (panelPublisher_1 != null) {
			panelPublisher_1.alpha = 0;
		}

		if (panelPublisher_2 != null) {
			panelPublisher_2.alpha = 0;
		}

		// Started by name, so StartSplash must keep a signature with no parameters.
		StartCoroutine ("StartSplash");
	}
	
	/// <summary>
	/// Timing with panelPublisher_1 null: the logo stays at full alpha for 2 s and fades out over
	/// 0.25 s. The loading panel appears 1.25 s after that fade starts. After 0.25 s more,
	/// panelPublisher_2 fades in over 0.1 s and data loading begins, about 3.5 s after the start.
	/// </summary>
	IEnumerator StartSplash(){

		panelLoading.gameObject.SetActive (false);
		panelKakao.gameObject.SetActive (true);

		splash_audio.Play ();
		// Sets panelKakao to full alpha directly, through the same callback the tween later
		// drives.
		OnFadeOutUpdate1(1);

		yield return new WaitForSeconds (2.0f);

		// iTween calls OnFadeOutUpdate1 by name each frame with a value going from 1 to 0, so
		// renaming a callback silently stops its fade.
		iTween.ValueTo (this.gameObject, iTween.Hash ("from", 1, "to", 0, "time", 0.25f, "onupdate", "OnFadeOutUpdate1"));

		yield return new WaitForSeconds (0.75f);

		// With both logos this block adds 2.5 s of waits and a second play of the splash sound.
		if (panelPublisher_1 != null) {
			iTween.ValueTo (this.gameObject, iTween.Hash ("from", 0, "to", 1, "time", 0.1f, "onupdate", "OnFadeInUpdate1"));
			
			yield return new WaitForSeconds (1.5f);
			
			OnFadeOutUpdate2(1);
			
			splash_audio.Play ();
			
			yield return new WaitForSeconds (1.0f);
			
			iTween.ValueTo (this.gameObject, iTween.Hash ("from", 1, "to", 0, "time", 0.25f, "onupdate", "OnFadeOutUpdate2"));
		}

		yield return new WaitForSeconds (0.5f);

		panelLoading.gameObject.SetActive (true);

		yield return new WaitForSeconds (0.25f);

		if (panelPublisher_2 != null) {
			iTween.ValueTo (this.gameObject, iTween.Hash ("from", 0, "to", 1, "time", 0.1f, "onupdate", "OnFadeInUpdate2"));
		}


		// With the flag set false here, the Android expansion branch below is skipped and the data
		// load path is the one taken.
		AppConfig.useExpansion = false;

		// 확장파일 리딩 관련 처리. expansion file reading
		if( Application.platform == RuntimePlatform.Android && AppConfig.useExpansion )
		{
			//OBB 관련 초기화.
			yield return StartCoroutine(coHandleExpansionFile());
		}
		else
		{
			// Started as its own coroutine rather than awaited, so StartSplash ends here while
			// loading goes on.
			StartCoroutine (LoadBasicDataHandler ());
		}
	}

	/// <summary>
	/// Control leaves this coroutine in one of three ways: a failed request or unparsable JSON
	/// falls back to the stored bundle, a changed version loads the new bundle, and an unchanged
	/// version reloads the stored one.
	/// </summary>
	IEnumerator LoadBasicDataHandler(){
		
		System.Random ran = new System.Random();
		
		// Random.Next's upper bound is exclusive, so the value is a seven-digit number from
		// 1000000 to 9999998, e.g. "?p=4821937"; the changing query string keeps an earlier cached
		// response from being reused.
		string random_infoJsonURL = infoJsonURL + "?p=" + ran.Next(1000000, 9999999);
		
		print ("random_infoJsonURL : " + random_infoJsonURL);
		
		WWW infoJsonWWW = new WWW (random_infoJsonURL);
		
		yield return infoJsonWWW;
		
		// A network error is not fatal: the bundle URL and version saved by an earlier successful
		// run are tried instead.
		if (!string.IsNullOrEmpty (infoJsonWWW.error)) {
			Debug.Log ("LoadBasicDataHandler : " + infoJsonWWW.error);
			CheckAndLoadInfoAssetBundleFromCache (LoadCurrentInfoAssetBundleFromCacheOrDownload);
			yield break;
		}
		
		// MiniJSON returns null for text it cannot parse, and a top-level array fails the "as
		// Hashtable" cast and also gives null; the next check catches both.
		Hashtable infoJson = MiniJSON.jsonDecode(infoJsonWWW.text) as Hashtable;
		
		if (infoJson == null) {
			Debug.Log ("LoadBasicDataHandler : info json could not be parsed");
			CheckAndLoadInfoAssetBundleFromCache (LoadCurrentInfoAssetBundleFromCacheOrDownload);
			yield break;
		}
		
		// A version that is not a JSON string throws InvalidCastException here, and a missing one
		// throws when Equals is called on it below.
		string newInfoJsonVersion = (string)infoJson ["version"];
		
		// With nothing stored yet, the stored value cannot equal a non-empty server version, so a
		// first run takes the new-bundle path.
		string currentInfoJsonVersion = PlayerPrefs.GetString ("infoJsonVersion");
		
		// json 데이터가 다르다면 정보를 담은 asset bundle을 cache로부터 얻거나, 새로 다운로드한다.
		if (currentInfoJsonVersion == null || !newInfoJsonVersion.Equals (currentInfoJsonVersion)) {
			
			// Only the Android bundle entries are read, whatever platform runs this.
			string infoAssetBundleURL = (string)infoJson ["infoAssetBundleAndroidURL"];
			string infoAssetBundleVersion = (string)infoJson ["infoAssetBundleAndroidVersion"];
			
			// Values are carried as strings until LoadNewInfoAssetBundleSuccess stores them; a key
			// absent from the JSON is added with a null value rather than failing here.
			Dictionary<string, string> info = new Dictionary<string, string>();
			info.Add("infoJsonVersion", (string)infoJson ["version"]);
			info.Add("infoAssetBundleURL", infoAssetBundleURL);
			info.Add("infoAssetBundleVersion", infoAssetBundleVersion);
			info.Add("assetBundleServer", (string)infoJson ["assetBundleServer"]);
			info.Add("registerExpireDate", (string)infoJson ["registerExpireDate"]);
			info.Add("registerExpireMessage_en", (string)infoJson ["registerExpireMessage_en"]);
			info.Add("registerExpireMessage_cn", (string)infoJson ["registerExpireMessage_cn"]);
			info.Add("registerExpireMessage_hk", (string)infoJson ["registerExpireMessage_hk"]);
			info.Add("rankExpireDate", (string)infoJson ["rankExpireDate"]);
			info.Add("rankExpireMessage_en", (string)infoJson ["rankExpireMessage_en"]);
			info.Add("rankExpireMessage_cn", (string)infoJson ["rankExpireMessage_cn"]);
			info.Add("rankExpireMessage_hk", (string)infoJson ["rankExpireMessage_hk"]);
			info.Add("rankMessage_en", (string)infoJson ["rankMessage_en"]);
			info.Add("rankMessage_cn", (string)infoJson ["rankMessage_cn"]);
			info.Add("rankMessage_hk", (string)infoJson ["rankMessage_hk"]);
			info.Add("rankHidden", (string)infoJson ["rankHidden"]);
			
			info.Add("competitionURL", (string)infoJson ["competitionURL"]);
			info.Add("competitionMessage_en", (string)infoJson ["competitionMessage_en"]);
			info.Add("competitionMessage_cn", (string)infoJson ["competitionMessage_cn"]);
			info.Add("competitionMessage_hk", (string)infoJson ["competitionMessage_hk"]);
			
			info.Add("englishVersionHidden", (string)infoJson ["englishVersionHidden"]);
			
			info.Add("serverPath", (string)infoJson ["serverPath"]);
			
			info.Add("songRecordSilder", (string)infoJson ["songRecordSilder"]);
			
			
			info.Add("songPlaySilder", (string)infoJson ["songPlaySilder"]);
			
			info.Add("wechatShareText_en", (string)infoJson ["wechatShareText_en"]);
			info.Add("wechatShareText_cn", (string)infoJson ["wechatShareText_cn"]);
			info.Add("wechatShareText_hk", (string)infoJson ["wechatShareText_hk"]);
			info.Add("wechatShareTextList_en", (string)infoJson ["wechatShareTextList_en"]);
			info.Add("wechatShareTextList_cn", (string)infoJson ["wechatShareTextList_cn"]);
			info.Add("wechatShareTextList_hk", (string)infoJson ["wechatShareTextList_hk"]);
			
			info.Add("eventIntroEventMessage_en", (string)infoJson ["eventIntroEventMessage_en"]);
			info.Add("eventIntroEventMessage_cn", (string)infoJson ["eventIntroEventMessage_cn"]);
			info.Add("eventIntroEventMessage_hk", (string)infoJson ["eventIntroEventMessage_hk"]);
			
			info.Add("eventIntroCompetitionMessage_en", (string)infoJson ["eventIntroCompetitionMessage_en"]);
			info.Add("eventIntroCompetitionMessage_cn", (string)infoJson ["eventIntroCompetitionMessage_cn"]);
			info.Add("eventIntroCompetitionMessage_hk", (string)infoJson ["eventIntroCompetitionMessage_hk"]);
			
			info.Add("eventIntroEventDetailMessage_en", (string)infoJson ["eventIntroEventDetailMessage_en"]);
			info.Add("eventIntroEventDetailMessage_cn", (string)infoJson ["eventIntroEventDetailMessage_cn"]);
			info.Add("eventIntroEventDetailMessage_hk", (string)infoJson ["eventIntroEventDetailMessage_hk"]);
			
			info.Add("eventIntroCompetitionDetailMessage_en", (string)infoJson ["eventIntroCompetitionDetailMessage_en"]);
			info.Add("eventIntroCompetitionDetailMessage_cn", (string)infoJson ["eventIntroCompetitionDetailMessage_cn"]);
			info.Add("eventIntroCompetitionDetailMessage_hk", (string)infoJson ["eventIntroCompetitionDetailMessage_hk"]);
			
			info.Add("maxSongBundleDownload", (string)infoJson ["maxSongBundleDownload"]);
			
			// The bundle version is parsed before the load starts, so a non-numeric value throws
			// here and nothing is loaded; the two callbacks decide whether the new settings are
			// saved.
			StartCoroutine (LoadInfoAssetBundleFromCacheOrDownload (infoAssetBundleURL, int.Parse (infoAssetBundleVersion), info, LoadNewInfoAssetBundleSuccess, LoadNewInfoAssetBundleFail));
			
		} else {
			
			// Same version as stored: the stored bundle is loaded, from the cache if present,
			// otherwise from its URL.
			CheckAndLoadInfoAssetBundleFromCache (LoadCurrentInfoAssetBundleFromCacheOrDownload);
			
		}
	}

	/// <summary>
	/// Removes the settings keys written by LoadNewInfoAssetBundleSuccess and empties Unity's asset
	/// bundle cache, so the next LoadBasicDataHandler run sees the version as changed and fetches
	/// the bundle again.
	/// </summary>
	void ClearBasicDataAndCache(){
		PlayerPrefs.DeleteKey ("infoJsonVersion");
		PlayerPrefs.DeleteKey ("infoAssetBundleURL");
		PlayerPrefs.DeleteKey ("infoAssetBundleVersion");
		PlayerPrefs.DeleteKey ("assetBundleServer");
		PlayerPrefs.DeleteKey ("registerExpireDate");
		PlayerPrefs.DeleteKey ("registerExpireMessage_en");
		PlayerPrefs.DeleteKey ("registerExpireMessage_cn");
		PlayerPrefs.DeleteKey ("registerExpireMessage_hk");
		PlayerPrefs.DeleteKey ("rankExpireDate");
		PlayerPrefs.DeleteKey ("rankExpireMessage_en");
		PlayerPrefs.DeleteKey ("rankExpireMessage_cn");
		PlayerPrefs.DeleteKey ("rankExpireMessage_hk");
		PlayerPrefs.DeleteKey ("rankMessage_en");
		PlayerPrefs.DeleteKey ("rankMessage_cn");
		PlayerPrefs.DeleteKey ("rankMessage_hk");
		PlayerPrefs.DeleteKey ("rankHidden");
		
		PlayerPrefs.DeleteKey ("competitionURL");
		PlayerPrefs.DeleteKey ("competitionMessage_en");
		PlayerPrefs.DeleteKey ("competitionMessage_cn");
		PlayerPrefs.DeleteKey ("competitionMessage_hk");
		
		PlayerPrefs.DeleteKey ("englishVersionHidden");
		
		PlayerPrefs.DeleteKey ("serverPath");
		
		PlayerPrefs.DeleteKey ("songRecordSilder");
		PlayerPrefs.DeleteKey ("songPlaySilder");
		
		PlayerPrefs.DeleteKey ("wechatShareText_en");
		PlayerPrefs.DeleteKey ("wechatShareText_cn");
		PlayerPrefs.DeleteKey ("wechatShareText_hk");
		PlayerPrefs.DeleteKey ("wechatShareTextList_en");
		PlayerPrefs.DeleteKey ("wechatShareTextList_cn");
		PlayerPrefs.DeleteKey ("wechatShareTextList_hk");
		
		PlayerPrefs.DeleteKey ("eventIntroEventMessage_en");
		PlayerPrefs.DeleteKey ("eventIntroEventMessage_cn");
		PlayerPrefs.DeleteKey ("eventIntroEventMessage_hk");
		
		PlayerPrefs.DeleteKey ("eventIntroCompetitionMessage_en");
		PlayerPrefs.DeleteKey ("eventIntroCompetitionMessage_cn");
		PlayerPrefs.DeleteKey ("eventIntroCompetitionMessage_hk");
		
		PlayerPrefs.DeleteKey ("eventIntroEventDetailMessage_en");
		PlayerPrefs.DeleteKey ("eventIntroEventDetailMessage_cn");
		PlayerPrefs.DeleteKey ("eventIntroEventDetailMessage_hk");
		
		PlayerPrefs.DeleteKey ("eventIntroCompetitionDetailMessage_en");
		PlayerPrefs.DeleteKey ("eventIntroCompetitionDetailMessage_cn");
		PlayerPrefs.DeleteKey ("eventIntroCompetitionDetailMessage_hk");
		
		PlayerPrefs.DeleteKey ("maxSongBundleDownload");
		
		// Save writes the deletions to disk at once instead of waiting for the app to quit.
		PlayerPrefs.Save ();
		
		Caching.CleanCache();
	}

	/// <summary>
	/// Reads the stored bundle URL and version, defaulting the version to -1 so a missing key
	/// reports not cached. Caching.IsVersionCached then checks for that exact URL and version pair;
	/// for example, version 3 is not found if only version 2 was cached.
	/// </summary>
	bool CheckInfoAssetBundleIsCached(){
		
		string infoAssetBundleURL = PlayerPrefs.GetString ("infoAssetBundleURL");
		int infoAssetBundleVersion 	= PlayerPrefs.GetInt("infoAssetBundleVersion", -1);
		
		print ("infoAssetBundleURL : " + infoAssetBundleURL);
		print ("infoAssetBundleVersion : " + infoAssetBundleVersion);
		
		if (infoAssetBundleURL != null && infoAssetBundleVersion>-1) {
			
			print ("Caching.IsVersionCached : " + Caching.IsVersionCached (infoAssetBundleURL, infoAssetBundleVersion));
			
			return Caching.IsVersionCached(infoAssetBundleURL, infoAssetBundleVersion);
			
		} else {
			
			return false;
			
		}
		
	}
	
	/// <summary>
	/// Loads a bundle with a plain WWW request, outside Unity's versioned cache, and otherwise
	/// follows the same steps as LoadInfoAssetBundleFromCacheOrDownload.
	/// </summary>
	IEnumerator DownloadInfoAssetBundle(string url, Dictionary<string, string> info, Action<AssetBundle, Dictionary<string, string>> onSuccess, Action<string> onFail){
		
		WWW infoAssetBundleWWW = new WWW (url);
		yield return infoAssetBundleWWW;
		
		if (!string.IsNullOrEmpty (infoAssetBundleWWW.error)) {
			Debug.Log ("DownloadInfoAssetBundle error : " + infoAssetBundleWWW.error);
			onFail (infoAssetBundleWWW.error);
			yield break;
		}
		
		
		AssetBundle infoAssetBundle = infoAssetBundleWWW.assetBundle;
		
		Hashtable songDataJson = (Hashtable)MiniJSON.jsonDecode (((TextAsset)infoAssetBundle.Load ("songData")).text);
		
		// The bundle is referenced from a static field of BD_LevelManager, which outlives this
		// scene's objects.
		BD_LevelManager.infoAssetBundle = infoAssetBundle;
		
		onSuccess (infoAssetBundle, info);
		
	}
	
	/// <summary>
	/// LoadFromCacheOrDownload returns the cached copy when one with this URL and version exists,
	/// and otherwise downloads and caches it. On success the bundle is stored in
	/// BD_LevelManager.infoAssetBundle before onSuccess runs; on an error only onFail runs, with
	/// the error text.
	/// </summary>
	IEnumerator LoadInfoAssetBundleFromCacheOrDownload(string url, int version, Dictionary<string, string> info, Action<AssetBundle, Dictionary<string, string>> onSuccess, Action<string> onFail){
		
		WWW infoAssetBundleWWW = WWW.LoadFromCacheOrDownload (url, version);
		yield return infoAssetBundleWWW;
		
		if (!string.IsNullOrEmpty (infoAssetBundleWWW.error)) {
			Debug.Log ("infoAssetBundleWWW error : " + infoAssetBundleWWW.error);
			onFail (infoAssetBundleWWW.error);
			yield break;
		}
		
		
		AssetBundle infoAssetBundle = infoAssetBundleWWW.assetBundle;
		
		// A bundle without a songData text asset throws at this line, before the static field is
		// set or onSuccess is called.
		Hashtable songDataJson = (Hashtable)MiniJSON.jsonDecode (((TextAsset)infoAssetBundle.Load ("songData")).text);
		
		BD_LevelManager.infoAssetBundle = infoAssetBundle;
		
		onSuccess (infoAssetBundle, info);
		
	}
	
	/// <summary>
	/// Uses the stored bundle when it is cached; otherwise runs isNotCachedFunction if one is
	/// given, and with null (as after a failed new bundle) goes straight to the retry message box.
	/// </summary>
	void CheckAndLoadInfoAssetBundleFromCache(Action isNotCachedFunction = null){
		
		if (CheckInfoAssetBundleIsCached ()) {
			print("CheckAndLoadInfoAssetBundleFromCache 1 ");
			LoadCurrentInfoAssetBundleFromCacheOrDownload ();
		} else if (isNotCachedFunction!=null) {
			print("CheckAndLoadInfoAssetBundleFromCache 2 ");
			isNotCachedFunction();
		} else {
			Debug.Log ("info.assetBundle is not cached.");
			StartCoroutine(ShowDownloadBasicDataFailMessageBox());
		}
	}
	
	/// <summary>
	/// Loads the bundle recorded by the last successful new-bundle load, from cache or by
	/// downloading again; here a missing version reads as 0, GetInt's default, rather than the -1
	/// used in CheckInfoAssetBundleIsCached.
	/// </summary>
	void LoadCurrentInfoAssetBundleFromCacheOrDownload(){
		
		string currentInfoAssetBundleURL = PlayerPrefs.GetString ("infoAssetBundleURL");
		int currentInfoAssetBundleVersion 	= PlayerPrefs.GetInt("infoAssetBundleVersion");
		
		print ("currentInfoAssetBundleURL : " + currentInfoAssetBundleURL);
		print ("currentInfoAssetBundleVersion : " + currentInfoAssetBundleVersion);
		
		if (currentInfoAssetBundleURL != null && currentInfoAssetBundleVersion>-1) {
			print("LoadCurrentInfoAssetBundleFromCacheOrDownload 1 ");
			// The info dictionary is null on this path, and LoadCurrentInfoAssetBundleSuccess does
			// not read it.
			StartCoroutine (LoadInfoAssetBundleFromCacheOrDownload (currentInfoAssetBundleURL, currentInfoAssetBundleVersion, null, LoadCurrentInfoAssetBundleSuccess, LoadCurrentInfoAssetBundleFail));
		} else {
			print("LoadCurrentInfoAssetBundleFromCacheOrDownload 2 ");
			Debug.Log ("currentInfoAssetBundleURL: " + currentInfoAssetBundleURL);
			Debug.Log ("currentInfoAssetBundleVersion: " + currentInfoAssetBundleVersion);
			StartCoroutine(ShowDownloadBasicDataFailMessageBox());
		}
		
	}
	
	/// <summary>
	/// Parses the tables first and only then saves the settings, so if parsing throws, the stored
	/// version stays old and the next launch tries the new bundle again.
	/// </summary>
	void LoadNewInfoAssetBundleSuccess(AssetBundle infoAssetBundle, Dictionary<string, string> info){
		
		UpdateGameLevelData(infoAssetBundle);
		
		PlayerPrefs.SetString ("infoJsonVersion", 							info ["infoJsonVersion"]);
		PlayerPrefs.SetString ("infoAssetBundleURL", 						info ["infoAssetBundleURL"]);
		// This and the other SetInt lines parse strings from the JSON; a value that is not an
		// integer throws FormatException and stops the remaining writes, Save and the scene
		// change.
		PlayerPrefs.SetInt ("infoAssetBundleVersion",	int.Parse(info["infoAssetBundleVersion"]));
		PlayerPrefs.SetString ("assetBundleServer",							info ["assetBundleServer"]);
		
		PlayerPrefs.SetString ("registerExpireDate", 						info ["registerExpireDate"]);
		PlayerPrefs.SetString ("registerExpireMessage_en", 					info ["registerExpireMessage_en"]);
		PlayerPrefs.SetString ("registerExpireMessage_cn", 					info ["registerExpireMessage_cn"]);
		PlayerPrefs.SetString ("registerExpireMessage_hk", 					info ["registerExpireMessage_hk"]);
		
		PlayerPrefs.SetString ("rankExpireDate", 							info ["rankExpireDate"]);
		PlayerPrefs.SetString ("rankExpireMessage_en", 						info ["rankExpireMessage_en"]);
		PlayerPrefs.SetString ("rankExpireMessage_cn", 						info ["rankExpireMessage_cn"]);
		PlayerPrefs.SetString ("rankExpireMessage_hk", 						info ["rankExpireMessage_hk"]);
		PlayerPrefs.SetString ("rankMessage_en", 							info ["rankMessage_en"]);
		PlayerPrefs.SetString ("rankMessage_cn", 							info ["rankMessage_cn"]);
		PlayerPrefs.SetString ("rankMessage_hk", 							info ["rankMessage_hk"]);
		
		PlayerPrefs.SetInt ("rankHidden",				int.Parse(info["rankHidden"]));
		
		PlayerPrefs.SetString ("competitionURL", 							info ["competitionURL"]);
		PlayerPrefs.SetString ("competitionMessage_en",						info ["competitionMessage_en"]);
		PlayerPrefs.SetString ("competitionMessage_cn",						info ["competitionMessage_cn"]);
		PlayerPrefs.SetString ("competitionMessage_hk",						info ["competitionMessage_hk"]);
		
		PlayerPrefs.SetInt ("englishVersionHidden",		int.Parse				(info ["englishVersionHidden"]));
		
		PlayerPrefs.SetString ("serverPath", 								info ["serverPath"]);
		
		// 계정 저장 최소 간격 설정
		PlayerPrefs.SetInt("songRecordSilder",				int.Parse(info["songRecordSilder"]));
		
		// 보상 지급 최소 간격 설정
		PlayerPrefs.SetInt("songPlaySilder",			int.Parse(info["songPlaySilder"]));
		
		PlayerPrefs.SetString ("wechatShareText_en", 						info ["wechatShareText_en"]);
		PlayerPrefs.SetString ("wechatShareText_cn", 						info ["wechatShareText_cn"]);
		PlayerPrefs.SetString ("wechatShareText_hk", 						info ["wechatShareText_hk"]);
		PlayerPrefs.SetString ("wechatShareTextList_en", 					info ["wechatShareTextList_en"]);
		PlayerPrefs.SetString ("wechatShareTextList_cn", 					info ["wechatShareTextList_cn"]);
		PlayerPrefs.SetString ("wechatShareTextList_hk", 					info ["wechatShareTextList_hk"]);
		
		PlayerPrefs.SetString ("eventIntroEventMessage_en",					info ["eventIntroEventMessage_en"]);
		PlayerPrefs.SetString ("eventIntroEventMessage_cn",					info ["eventIntroEventMessage_cn"]);
		PlayerPrefs.SetString ("eventIntroEventMessage_hk",					info ["eventIntroEventMessage_hk"]);
		
		
		PlayerPrefs.SetString ("eventIntroCompetitionMessage_en",			info ["eventIntroCompetitionMessage_en"]);
		PlayerPrefs.SetString ("eventIntroCompetitionMessage_cn",			info ["eventIntroCompetitionMessage_cn"]);
		PlayerPrefs.SetString ("eventIntroCompetitionMessage_hk",			info ["eventIntroCompetitionMessage_hk"]);
		
		PlayerPrefs.SetString ("eventIntroEventDetailMessage_en",			info ["eventIntroEventDetailMessage_en"]);
		PlayerPrefs.SetString ("eventIntroEventDetailMessage_cn",			info ["eventIntroEventDetailMessage_cn"]);
		PlayerPrefs.SetString ("eventIntroEventDetailMessage_hk",			info ["eventIntroEventDetailMessage_hk"]);
		
		
		PlayerPrefs.SetString ("eventIntroCompetitionDetailMessage_en",		info ["eventIntroCompetitionDetailMessage_en"]);
		PlayerPrefs.SetString ("eventIntroCompetitionDetailMessage_cn",		info ["eventIntroCompetitionDetailMessage_cn"]);
		PlayerPrefs.SetString ("eventIntroCompetitionDetailMessage_hk",		info ["eventIntroCompetitionDetailMessage_hk"]);
		
		PlayerPrefs.SetInt ("maxSongBundleDownload",	int.Parse(info["maxSongBundleDownload"]));
		
		PlayerPrefs.Save();
		
		doNextScene ();
	}
	
	/// <summary>
	/// Falls back to the stored bundle if it is cached; because no not-cached function is passed,
	/// an empty cache leads to the retry message box.
	/// </summary>
	void LoadNewInfoAssetBundleFail(string error){
		CheckAndLoadInfoAssetBundleFromCache (null);
	}
	
	/// <summary>
	/// Settings stored by the earlier run stay as they are; only the game tables are rebuilt from
	/// the bundle.
	/// </summary>
	void LoadCurrentInfoAssetBundleSuccess(AssetBundle infoAssetBundle, Dictionary<string, string> info){
		UpdateGameLevelData(infoAssetBundle);
		doNextScene();
	}
	
	void LoadCurrentInfoAssetBundleFail(string error){
		StartCoroutine(ShowDownloadBasicDataFailMessageBox());
	}
	
	/// <summary>
	/// Each table asset is a JSON object whose entries are keyed element0, element1 and so on. The
	/// loops count the keys and look up "element"+i, so for three keys element0 to element2 are
	/// read, and a gap in the numbering gives a null entry that throws on first use.
	/// </summary>
	void UpdateGameLevelData(AssetBundle infoAssetBundle){
		
		// 곡 정보 Load
		
		Hashtable songDataJson = (Hashtable)MiniJSON.jsonDecode (((TextAsset)infoAssetBundle.Load ("songData")).text);
		
		List<Song> songs = new List<Song> ();
		
		for(int i = 0; i<songDataJson.Keys.Count; i++){
			
			Hashtable songJson = (Hashtable)songDataJson["element"+i];
			
			Song song = new Song();
			
			// Numeric fields arrive as JSON strings and are parsed here, so songIndex must be an
			// integer string.
			song.SongIndex 		= int.Parse ((string)songJson ["songIndex"]);
			song.Title 			= (string)songJson ["title"];
			song.Virtue 		= (string)songJson ["virtue"];
			song.AllabexVirtueTitle 		= (string)songJson ["allabexVirtueTitle"];
			song.SongIntro 		= (string)songJson ["songIntro"];
			song.Bundle 		= (string)songJson ["bundle"];
			song.AssetName 		= (string)songJson ["assetName"];
			song.SongThumbSprite = (string)songJson ["songThumbSprite"];
			song.SongName_en 	= (string)songJson ["songName_en"];
			song.SongName_cn 	= (string)songJson ["songName_cn"];
			song.SongName_hk 	= (string)songJson ["songName_hk"];
			song.SongDescription_en 		= (string)songJson ["songDescription_en"];
			song.SongDescription_cn 	= (string)songJson ["songDescription_cn"];
			song.SongDescription_hk 		= (string)songJson ["songDescription_hk"];
			song.Type 			= (string)songJson ["type"];
			
			songs.Add(song);
			
			print("Song : " + song.SongIndex + " Song Bundler : " + song.Bundle);
			
		}
		
		// BD_DailyQuestData
		Hashtable dqDataJson = (Hashtable)MiniJSON.jsonDecode (((TextAsset)infoAssetBundle.Load ("dailyQuestData")).text);
		List<BD_DailyQuestInfo> quests = new List<BD_DailyQuestInfo>();
		
		// questKey start from 0
		for(int i = 0; i<(dqDataJson.Keys.Count-3); i++){
			
			// The loop bound is the key count minus three, so with 13 keys only element0 to
			// element9 are read and three keys are left unread.
			Hashtable dqInfoJson = (Hashtable)dqDataJson["element"+i];
			
			BD_DailyQuestInfo dqInfo = new BD_DailyQuestInfo();
			
			dqInfo.quest_key = (string)dqInfoJson ["questKey"];
			
			// A type string matching none of these leaves dqInfo.type at its default value, and a
			// missing type throws on ToString.
			if (dqInfoJson ["type"].ToString().Equals("Use_sticker")) {
				dqInfo.type = BD_DailyQuestManager.QUEST_TYPE.use_sticker;
			}else if (dqInfoJson ["type"].ToString().Equals("Share")) {
				dqInfo.type = BD_DailyQuestManager.QUEST_TYPE.share;
			}else if (dqInfoJson ["type"].ToString().Equals("Feed_allabex")) {
				dqInfo.type = BD_DailyQuestManager.QUEST_TYPE.feed_allabex;
			}else if (dqInfoJson ["type"].ToString().Equals("Change_head_accessory")) {
				dqInfo.type = BD_DailyQuestManager.QUEST_TYPE.change_head_accessory;
			}else if (dqInfoJson ["type"].ToString().Equals("Change_clothe")) {
				dqInfo.type = BD_DailyQuestManager.QUEST_TYPE.change_clothe;
			}else if (dqInfoJson ["type"].ToString().Equals("Change_hand")) {
				dqInfo.type = BD_DailyQuestManager.QUEST_TYPE.change_hand;
			}else if (dqInfoJson ["type"].ToString().Equals("Change_toys")) {
				dqInfo.type = BD_DailyQuestManager.QUEST_TYPE.change_toys;
			}else if (dqInfoJson ["type"].ToString().Equals("Play_song")) {
				dqInfo.type = BD_DailyQuestManager.QUEST_TYPE.play_song;
			}
			
			dqInfo.quest_info_val = int.Parse((string)dqInfoJson ["quest_info_val"]);
			dqInfo.val = int.Parse((string)dqInfoJson ["val"]);
			
			BRANELORDailyPersistentInt achieved = new BRANELORDailyPersistentInt ();
			
			achieved.m_hval = int.Parse ((string)dqInfoJson ["hval"]);
			achieved.DF_KEY = (string)dqInfoJson ["dfKey"];
			
			dqInfo.achieved = achieved;
			
			dqInfo.rewardStarCount = int.Parse ((string)dqInfoJson ["rewardStarCount"]);
			
			dqInfo.questName_en = (string)dqInfoJson ["questName_en"];
			dqInfo.questName_cn = (string)dqInfoJson ["questName_cn"];
			dqInfo.questName_hk = (string)dqInfoJson ["questName_hk"];
			
			quests.Add(dqInfo);
			
		}
		
		// BD_AchievementData
		Hashtable achievementDataJson = (Hashtable)MiniJSON.jsonDecode (((TextAsset)infoAssetBundle.Load ("achievementData")).text);
		List<BD_AchievementInfo> achievements = new List<BD_AchievementInfo>();
		
		// questKey start from 0
		for(int i = 0; i<achievementDataJson.Keys.Count; i++){
			
			Hashtable achievementJson = (Hashtable)achievementDataJson["element"+i];
			
			BD_AchievementInfo achievementInfo = new BD_AchievementInfo();
			
			achievementInfo.quest_key = (string)achievementJson ["questKey"];
			
			// As with daily quests, an unmatched type or reward_type keeps the enum's default
			// value.
			if (achievementJson ["type"].ToString().Equals("Listen_to_song")) {
				achievementInfo.type = BD_AchievementManager.QUEST_TYPE.listen_to_song;
			}else if (achievementJson ["type"].ToString().Equals("Complete_daily_quest")) {
				achievementInfo.type = BD_AchievementManager.QUEST_TYPE.complete_daily_quest;
			}else if (achievementJson ["type"].ToString().Equals("Share_allabex_picture")) {
				achievementInfo.type = BD_AchievementManager.QUEST_TYPE.share_allabex_picture;
			}else if (achievementJson ["type"].ToString().Equals("Unlock_stage")) {
				achievementInfo.type = BD_AchievementManager.QUEST_TYPE.unlock_stage;
			}else if (achievementJson ["type"].ToString().Equals("Get_trophy")) {
				achievementInfo.type = BD_AchievementManager.QUEST_TYPE.get_trophy;
			}
			
			achievementInfo.quest_info_val = 	int.Parse((string)achievementJson ["quest_info_val"]);
			achievementInfo.val 			= 	int.Parse((string)achievementJson ["val"]);
			
			if (achievementJson ["reward_type"].ToString().Equals("Star")) {
				achievementInfo.reward_type = BD_AchievementManager.REWARD_TYPE.star;
			}else if (achievementJson ["reward_type"].ToString().Equals("Trophy")) {
				achievementInfo.reward_type = BD_AchievementManager.REWARD_TYPE.trophy;
			}else if (achievementJson ["reward_type"].ToString().Equals("Sticker")) {
				achievementInfo.reward_type = BD_AchievementManager.REWARD_TYPE.sticker;
			}else if (achievementJson ["reward_type"].ToString().Equals("Unlock_super_allabex")) {
				achievementInfo.reward_type = BD_AchievementManager.REWARD_TYPE.unlock_super_allabex;
			}
			
			achievementInfo.reward_cnt 		= int.Parse((string)achievementJson ["reward_cnt"]);
			achievementInfo.reward_info_val = 	int.Parse((string)achievementJson ["reward_info_val"]);
			
			BRANELORPersistentInt achieved = new BRANELORPersistentInt();
			achieved.m_hval = int.Parse ((string)achievementJson ["hval"]);
			achieved.DF_KEY = (string)achievementJson ["dfKey"];
			
			achievementInfo.achieved = achieved;
			
			
			achievementInfo.achievementName_en = (string)achievementJson ["achievementName_en"];
			achievementInfo.achievementName_cn = (string)achievementJson ["achievementName_cn"];
			achievementInfo.achievementName_hk = (string)achievementJson ["achievementName_hk"];
			
			achievements.Add(achievementInfo);
			
		}
		
		// BD_TrophyInfo
		Hashtable trophyDataJson = (Hashtable)MiniJSON.jsonDecode (((TextAsset)infoAssetBundle.Load ("trophyData")).text);
		List<TrophyInfo> trophies = new List<TrophyInfo>();
		
		// Each trophy entry takes a parsed sequence number and the trophy_off and trophy_on
		// strings as given.
		for(int i = 0; i<trophyDataJson.Keys.Count; i++){
			
			Hashtable trophyJson = (Hashtable)trophyDataJson["element"+i];
			
			TrophyInfo trophyInfo = new TrophyInfo();
			
			trophyInfo.trophy_seq = int.Parse((string)trophyJson ["trophy_seq"]);
			trophyInfo.trophy_off = (string)trophyJson ["trophy_off"];
			trophyInfo.trophy_on = (string)trophyJson ["trophy_on"];
			
			trophies.Add(trophyInfo);
		}
		
		
		// 로컬에 data 반영
		
		GameObject bdgamedata = (GameObject)Resources.Load("BDGameData_careok");
		
		// The lists replace those on components of the BDGameData_careok object loaded from
		// Resources, not of an object in this scene; a missing resource or component throws here.
		BD_LevelManager LevelManager = bdgamedata.GetComponent<BD_LevelManager>();
		LevelManager.songs_careok = songs;
		
		BD_DailyQuestManager dailyQuestManager 	= bdgamedata.GetComponent<BD_DailyQuestManager> ();
		dailyQuestManager.quests = quests;
		
		BD_AchievementManager achievementManager 	= bdgamedata.GetComponent<BD_AchievementManager> ();
		achievementManager.quests = achievements;
		
		BD_TrophyManager trophyManager 	= bdgamedata.GetComponent<BD_TrophyManager> ();
		trophyManager.trophyInfos = trophies;
	}
	
	/// <summary>
	/// Shows the failure message box, waits until show() finishes, then closes it. On OK it
	/// restarts LoadBasicDataHandler from the version request; any other result ends loading and
	/// leaves the scene as it is.
	/// </summary>
	IEnumerator ShowDownloadBasicDataFailMessageBox(){
		
		UIMCSMessageBox messageBox = ((GameObject)Instantiate (
			(GameObject)Resources.Load("UI/panel no close button message box")
			)).GetComponent<UIMCSMessageBox> ();
		
		messageBox.setText (
				TextManager.GetText ("datafailtitle"), 
				TextManager.GetText ("datafailmsg"), 
				TextManager.GetText ("datafailbtn"),
				null);
		
		yield return StartCoroutine (messageBox.show ());
		
		UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT result = messageBox.dialogResult;
		
		messageBox.close ();
		
		switch (result) {
		case UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.OK:
			
			// 재시도
			StartCoroutine(LoadBasicDataHandler());
			
			break;
			
		}
		
	}
	
	void doNextScene()
	{
		// Chooses the tutorial scene when OS_GameUtil.shouldStartTutorial returns true and the
		// title scene otherwise.
		Application.LoadLevel((OS_GameUtil.shouldStartTutorial()) ? tutorialScene : titleScene);
	}

	#region AnimationCallbacks
	
	/// <summary>
	/// Each callback sets one panel's alpha; OnFadeOutUpdate2 and OnFadeInUpdate1 both drive
	/// panelPublisher_1 and are called only in the block guarded by it.
	/// </summary>
	void OnFadeOutUpdate1(float amount)
	{
		panelKakao.alpha = amount;
	}

	void OnFadeOutUpdate2(float amount)
	{
		panelPublisher_1.alpha = amount;		
	}

	void OnFadeInUpdate1(float amount)
	{
		panelPublisher_1.alpha = amount;		
	}
	
	void OnFadeInUpdate2(float amount)
	{
		panelPublisher_2.alpha = amount;		
	}

	#endregion

	#region obb

	/// <summary>
	/// Expansion file folder found in coHandleExpansionFile and reused by loadLevel while it polls.
	/// </summary>
	private string expPath;

	/// <summary>
	/// Keeps coHandleExpansionFile from logging and starting loadLevel more than once.
	/// </summary>
	private bool alreadyLogged;

	/// <summary>
	/// Lets only one loadLevel run load the main expansion file, since both coHandleExpansionFile
	/// and the alert button can start a poll.
	/// </summary>
	private bool downloadStarted;

	/// <summary>
	/// With no storage folder it only shows an alert. With the main file present it starts
	/// loadLevel; with it absent it shows an alert whose button label is the one
	/// alertButtonClickedEvent checks before fetching the file.
	/// </summary>
	IEnumerator coHandleExpansionFile()
	{
		expPath = GooglePlayDownloader.GetExpansionFilePath();
		if (expPath == null) 
		{
			EtceteraAndroid.showAlert("알림", "추가컨텐츠를 저장할 스토리지를 사용할 수 없습니다.", "OK");
		}
		else 
		{

			string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
			string patchPath = GooglePlayDownloader.GetPatchOBBPath(expPath);
			if (!alreadyLogged) 
			{
				alreadyLogged = true;

				print("expPath = " + expPath);
				print("Main = " + mainPath);
				if (mainPath != null) 
				{
					StartCoroutine(loadLevel());
				}
			}

			if (mainPath == null) 
			{
				EtceteraAndroid.showAlert("알림", "게임을 플레이하기 위해선 추가리소스파일을 다운로드해야합니다." +
				                                 "최초로 1회만 다운로드 받습니다.", "확인");
			}
		}
	    yield return null;	                          
	}

	void alertButtonClickedEvent( string positiveButton ) 
	{
		Debug.Log("alertButtonClickedEvent: " + positiveButton);
		// Only the download alert's button label triggers the fetch; the OK button of the storage
		// alert is ignored.
		if (positiveButton.Equals("확인"))
		{
			print("FetchOBB");
			GooglePlayDownloader.FetchOBB();
			print("loadLevel");
			StartCoroutine(loadLevel());
		}
	}

	/// <summary>
	/// Polls every half second until the main expansion file path exists, with no time limit.
	/// </summary>
	protected IEnumerator loadLevel()
	{
		print("loadLevel2");
		// Loop checking if the OBB is here
		string mainPath;
		do
		{
			yield return new WaitForSeconds(.5f);
			mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
			print("waiting mainPath " + mainPath);
		}
		while (mainPath == null);
		
		// Only the first poll to get here loads the file; later ones end without action.
		if (!downloadStarted)
		{
			downloadStarted = true;
			// Main is here, we can use it.
			string uri = "file://" + mainPath;
			print("downloading " + uri);
			// Loads the local file through Unity's cache at version 0; only a load without error
			// moves on to the next scene, and an error is only printed.
			WWW www = WWW.LoadFromCacheOrDownload(uri, 0);
			yield return www;
			if (www.error != null)
			{
				print("wwww error " + www.error);
			}
			else 
			{
				doNextScene();
			}
		}
	}



	/// <summary>
	/// Handlers are attached while enabled and removed in OnDisable, so the static events stop
	/// calling this component once it is disabled or destroyed.
	/// </summary>
	void OnEnable()
	{
		//Listen to alert and call backs
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;
		JNIManagerControl.OnExpensionDownloadCancelClose += HandleOnExpensionDownloadCancelClose;
	}
	
	void OnDisable()
	{
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
		JNIManagerControl.OnExpensionDownloadCancelClose -= HandleOnExpensionDownloadCancelClose;
	}

	/// <summary>
	/// Loads the scene named splash when the expansion download is cancelled.
	/// </summary>
	private void HandleOnExpensionDownloadCancelClose ()
	{
		print (" HandleOnExpensionDownloadCancelClose : restart splash");
		Application.LoadLevel ("splash");
	}

	#endregion
}
