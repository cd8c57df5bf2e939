/*
 * Finds, caches and downloads asset bundles from a server. Awake sets the static instance and
 * picks the server, taking the live config unless a stored assetBundleServer value overrides it.
 * Start then checks reachability, loads the build-states list into bundleInfos, and indexes it by
 * full URL in bundles, after which isAssetDownloaderReady returns true. Bundle names become URLs
 * through getAssetUrl, so lookups only match entries built the same way. loadAsset limits
 * downloads with a shared counter and can ask the user first; loadAssetFromWWW then fetches
 * through Unity's versioned cache and reports progress and completion through static events.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// One entry from the build-states list: the full bundle URL, the version passed to the cache, and
/// the size in bytes.
/// </summary>
[Serializable]
public class BRANELORBundelInfo
{
	public string url;
	public int version;
	public double size;
	public BRANELORBundelInfo(string url, int version, double size)
	{
		this.url = url;
		this.version = version;
		this.size = size;
	}
}

[Serializable]
public class BRANELORAssetUrlInfo
{
	public string server;
	public string asset_base_url;
}

public class BRANELORAssetDownloader : MonoBehaviour
{
	public string server;
	public string asset_base_url;

	public List<BRANELORBundelInfo> bundleInfos;
	/// <summary>
	/// Built from bundleInfos in buildAssetStatus and keyed by full URL; it stays null until Start
	/// reaches that step.
	/// </summary>
	public Dictionary<string,BRANELORBundelInfo> bundles;

	public static BRANELORAssetDownloader instance;
	/// <summary>
	/// Count of downloads started by loadAsset and not yet finished. It is compared with the stored
	/// maxSongBundleDownload limit and is clamped at zero when decremented.
	/// </summary>
	public int songBundleOnDownload;

	public BRANELORAssetUrlInfo dev;
	public BRANELORAssetUrlInfo live;

	private bool isReady;

	public bool hasInternetConnection;
	
	
	public static event Action<string, float> OnDownloadAsset;
	public static event Action<string, bool> OnDownloadAssetFinished;
	
	void Awake()
	{
		DontDestroyOnLoad(this);
		instance = this;
		instance.songBundleOnDownload = 0;

		server = live.server;
		asset_base_url = live.asset_base_url;

		string login_server_url = PlayerPrefs.GetString("assetBundleServer");
		
		if(login_server_url!=null && login_server_url.Length>0)
		{
			server = login_server_url;
		}
		// asset_base_url always ends up empty here, whatever the live config holds; only server
		// feeds the URLs built below.
		asset_base_url = string.Empty;
	}

	IEnumerator Start()
	{
		// Order matters: reachability decides whether the list is fetched, and the list must be
		// loaded before buildAssetStatus indexes it.
		yield return StartCoroutine(TestConnection());
		
		yield return StartCoroutine(hadnleBuildStates());
		
		buildAssetStatus();
		isReady = true;
	}

	public bool isBundleNameValid(string bundle_name)
	{
		return bundles.ContainsKey(getAssetUrl(bundle_name));
	}

	void buildAssetStatus()
	{
		bundles = new Dictionary<string, BRANELORBundelInfo>();
		foreach(BRANELORBundelInfo binfo in bundleInfos)
		{	
			print("adding:" +binfo.url);
			// Dictionary.Add throws if two entries share the same URL.
			bundles.Add(binfo.url, binfo);
		}
	}
	
	public bool isAssetCached(string bundle_name)
	{
		string url = getAssetUrl(bundle_name);
		print("get:"+url);
		// Reports whether Unity's cache holds this exact version of the bundle; an unknown name
		// logs an error and returns false.
		if(bundles.ContainsKey(url))
		{
			var bundle = bundles[url];
			if(bundle!=null)
				return Caching.IsVersionCached(bundle.url, bundle.version);
		}
		else
			Debug.LogError("no bundle info found on the server for:" + url);
		
		return false;
	}
	
	public bool isAssetDownloaderReady()
	{
		return isReady;
	}


	string getPlatform()
	{
		return "songs-a";
	}

	IEnumerator TestConnection()
	{
		print("Test Connection");
		NetworkReachability reachability = Application.internetReachability;
		
		if (reachability == NetworkReachability.NotReachable) {
			hasInternetConnection = false;
		} else {
			hasInternetConnection = true;
		}
		
		yield return null;
	}





	public string getAssetUrl(string bundle_name)
	{
		return string.Format("http://{0}/{1}/{2}.assetBundle", server, getPlatform(), bundle_name);
	}

	IEnumerator hadnleBuildStates()
	{
		if(hasInternetConnection) {
			string _url = string.Format("http://{0}/{1}/{2}", server, getPlatform(), "BuildStates.txt");
			print("loading:"+_url);

			WWW www = new WWW(_url);
			yield return www;
			
			// A successful fetch replaces the saved copy. When offline or on error, the last copy
			// saved under DF_BUILD_STATES is used instead, and with nothing saved bundleInfos is
			// left as it was.
			if (www.error == null)
			{
				PlayerPrefs.SetString("DF_BUILD_STATES", www.text);
				PlayerPrefs.Save();
			}
		}
		
		var _buildStates = PlayerPrefs.GetString("DF_BUILD_STATES", string.Empty);
		if(!_buildStates.Equals          (string.Empty))
		{
			// Expects a JSON array of objects with bundleName, version and size. Version and size
			// are parsed from their string forms, so a non-numeric value throws.
			ArrayList bundles = (ArrayList)DorroRix.MiniJSON.jsonDecode(_buildStates);
			foreach( Hashtable raw in bundles)
			{
				bundleInfos.Add(new BRANELORBundelInfo(getAssetUrl(raw["bundleName"] as string), int.Parse(raw["version"].ToString()), double.Parse(raw["size"].ToString()))); 
			}
		}
	}

	public  IEnumerator loadAsset(string bundle_name, bool warn_network_usage)
	{
		// A download starts only while fewer than the stored limit are in flight; otherwise the
		// limit message is shown, with the number put in place of ##.
		if (instance.songBundleOnDownload < PlayerPrefs.GetInt("maxSongBundleDownload"))
		{
			UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT result = UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.positive;
			if (warn_network_usage) {
				// Size is in bytes: 3670016 / 1024 / 1024 gives 3.5, shown as "3.5" in place of ##
				// in the prompt.
				double size = bundles[getAssetUrl(bundle_name)].size;
				UIMCSMessageBox box = KKHomeTools.createMsgBox (TextManager.GetText ("RESOURCE_DOWNLOAD_TITLE"), TextManager.GetText ("RESOURCE_DOWNLOAD_BODY").Replace ("##", (size / 1024 / 1024).ToString ("0.##")), TextManager.GetText ("YES"), TextManager.GetText ("NO"));
				yield return StartCoroutine (box.show ());
				result = box.dialogResult;
				box.close ();
			} 
			// Without the warning the result stays positive, so the download starts at once.
			if (result == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.positive) {
				// Incremented before the download coroutine runs; loadAssetFromWWW decrements it
				// when it finishes, whether or not it succeeds.
				instance.songBundleOnDownload++;

				BRANELORBundelInfo binfo = bundles[getAssetUrl(bundle_name)];
				yield return StartCoroutine(loadAssetFromWWW(binfo.url, binfo.version, false, 1, 1, null));

			}
			yield return null;
		}
		else
		{
			UIMCSMessageBox messageBox = (Instantiate((GameObject)Resources.Load("UI/panel no close button message box")) as GameObject).GetComponent<UIMCSMessageBox>();
			messageBox.setText(null, TextManager.GetText("max_song_bundle_download").Replace("##", PlayerPrefs.GetInt("maxSongBundleDownload").ToString()), TextManager.GetText("DIALOG_OK"), null);
			
			yield return StartCoroutine(messageBox.show());
			messageBox.close();
		}
	}
	
	
	IEnumerator loadAssetFromWWW(string path, int version, bool instantiateImmediate, int total, int current, string assetName)
	{
		// LoadFromCacheOrDownload needs the cache system to be initialised first.
		while(!Caching.ready)
			yield return null;

		if (AppConfig.isSandBox) {
			print("loading :"+path);
		}

		bool loadBundleSuccess = true;

		// Returns the cached copy when this URL and version are cached; otherwise it downloads the
		// bundle and caches it.
		WWW www = WWW.LoadFromCacheOrDownload(path, version);
		www.threadPriority = ThreadPriority.Low;
		yield return null;

		while(!www.isDone)
		{
			// Progress listeners get the URL and a 0 to 1 fraction once per frame until the
			// download is done.
			if(OnDownloadAsset != null)
				OnDownloadAsset(path, www.progress);
			yield return null;
		}

		if(total == current)
			print("done");

		if(!string.IsNullOrEmpty(www.error))
		{
			loadBundleSuccess = false;
		}
		else if(instantiateImmediate)
		{
			// When asked, instantiates the main asset or the named asset, then unloads the bundle
			// while keeping the objects it created.
			AssetBundle bundle = www.assetBundle;
			if(assetName == null)
				Instantiate(bundle.mainAsset);
			else
				Instantiate(bundle.Load(assetName));
			
			bundle.Unload(false);
		}

		instance.songBundleOnDownload--;
		// Clamped so that extra decrements cannot push the counter below zero.
		instance.songBundleOnDownload = instance.songBundleOnDownload < 0 ? 0 : instance.songBundleOnDownload;
				
		if (OnDownloadAssetFinished != null) {
			OnDownloadAssetFinished(path, loadBundleSuccess);
		}
	
		print("AAAAA: " + instance.songBundleOnDownload);
		www.Dispose();
	}
}
