/*
 * Persistent singleton that turns a chosen song into a playable video file. The prepare coroutines
 * show a dialog whose answer sets shouldPlay. Only if the player accepts does prepareVideoCache
 * load the song's bundle, take the video text asset named for the song and play mode, write its
 * bytes to the temporary cache path and record that path for getCache. prepareNextSong finds the
 * next cached song and runs the same steps. Cache file names hash the mode-specific asset URL, so
 * play and sing-along files stay separate.
 */
using UnityEngine;
using System.Collections;

public class BD_VideoManager : MonoBehaviour {
	
	public enum PLAY_MODE{
		/// <summary>
		/// story shares play's value, so getSongName treats it as play.
		/// </summary>
		play, sing_along, story = play
	}
	public int currentSongIndex;


	public string active_cache_path;

	public static BD_VideoManager instance;
	public PLAY_MODE playMode;
	public bool shouldPlay;

	public Song song;
	void Awake(){
		instance = this;
		DontDestroyOnLoad(this);
	}


	public void setCache(string path){
		active_cache_path = path;
	}
	public string getCache(){
		return "file://"+ active_cache_path;
	}

	public IEnumerator informVirtue(Song song){

		instance.currentSongIndex = song.SongIndex;
		GameObject go = Instantiate(Resources.Load("UI/panel inform virtue message box") as GameObject) as GameObject;



		UIMCSMessageBox box = go.GetComponent<UIMCSMessageBox>();



		// Name and description are read by reflection from fields ending in the current language
		// code.
		box.setText((string)song.GetType().GetField("SongName_"+TextManager.Lang).GetValue(song),(string)song.GetType().GetField("SongDescription_"+TextManager.Lang).GetValue(song) , null, null);

		yield return StartCoroutine(box.show());

		UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT result = box.dialogResult;
		
		box.close();

		shouldPlay = (result == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.positive);

	}

	public IEnumerator informVirtueMusic(Song song){
		
		instance.currentSongIndex = song.SongIndex;
		GameObject go = Instantiate(Resources.Load("UI/panel inform music virtue message box") as GameObject) as GameObject;
		
		
		
		UIMCSMessageBox box = go.GetComponent<UIMCSMessageBox>();
		
		
		
		// The ## in the localized body is replaced by the localized virtue text.
		box.setText( string.Empty, TextManager.GetText("INFORM_VIRTUE_BODY").Replace("##", TextManager.GetText(song.Virtue)), null, null);
		
		yield return StartCoroutine(box.show());
		
		UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT result = box.dialogResult;
		
		box.close();
		
		shouldPlay = (result == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.positive);
		
	}
	string getSongName(Song song){
		// Play mode uses the plain asset name and any other mode adds _k, so asset abc in
		// sing_along loads abc_k.
		string suffix = (playMode == PLAY_MODE.play)?string.Empty:"_k";
		return song.AssetName+suffix;
	}
	public IEnumerator prepareVideoCache(Song song){
		

		BRANELORBundelInfo bundleInfo = BRANELORAssetDownloader.instance.bundles[BRANELORAssetDownloader.instance.getAssetUrl(song.Bundle)];
		if(bundleInfo != null){
			WWW www = WWW.LoadFromCacheOrDownload(bundleInfo.url, bundleInfo.version);
			yield return www;
			// A download error or a missing bundle clears shouldPlay and stops here.
			if(!string.IsNullOrEmpty(www.error) || www.assetBundle == null){
				Debug.LogError("bundle load failed"+song.Bundle);
				shouldPlay = false;
				yield break;
			}
			AssetBundle bundle = www.assetBundle;


			print("bundle:"+getSongName(song));

			foreach(var asset in bundle.LoadAll()){
				print(((TextAsset)asset).name);
			}

			TextAsset video = bundle.Load(getSongName(song), typeof(TextAsset)) as TextAsset;
			if(video == null){
				Debug.LogError("no video found"+getSongName(song));
				// Unload(false) frees the bundle but keeps assets already loaded from it.
				bundle.Unload(false);
				shouldPlay = false;
				yield break;
			}
			
			byte[] bytes = video.bytes;
			
			BRANELORSysUtil.p("video cache:"+getVideoCacheFullPath(song));
			// Any file already at this path is overwritten.
			System.IO.File.WriteAllBytes(getVideoCacheFullPath(song), video.bytes);

			instance.setCache(getVideoCacheFullPath(song));
			
			bundle.Unload(false);
			
		}else{
			Debug.LogError("no bundle found"+song.Bundle);
		}
		
		
	}

	public string getVideoCacheFullPath(Song song){
		return Application.temporaryCachePath+"/"+getAssetUrlHash(song);
	}
	public string getAssetUrlHash(Song song){
		return BRANELORSysUtil.genHash(BRANELORAssetDownloader.instance.getAssetUrl(getSongName(song)));
	}
	public void clearVideoCache(Song song){
		
		string file = instance.getVideoCacheFullPath(song);
		BRANELORSysUtil.p("video cache:"+file);
		if(System.IO.File.Exists(file)){
			BRANELORSysUtil.p("delete cache:"+file);
			System.IO.File.Delete(file);
		}else{
			BRANELORSysUtil.p("cache not exist:"+file);
		}
		
	}
	public void clearAllVideoCache(){
		BRANELORSysUtil.p("clearAllVideoCache");
		// Cache names depend on playMode, so each mode is set in turn to delete both files of
		// every song. playMode stays sing_along afterwards.
		playMode = PLAY_MODE.play;
		foreach(var song in BD_LevelManager.instance.songs){
			clearVideoCache(song);
		}
		playMode = PLAY_MODE.sing_along;
		foreach(var song in BD_LevelManager.instance.songs){
			clearVideoCache(song);
		}
	}

	public IEnumerator prepareSelectedSong(Song song){

		this.song = song;

		yield return StartCoroutine(informVirtue(song));

		if(shouldPlay){
			yield return StartCoroutine(prepareVideoCache(song));
		}

	}
	public IEnumerator prepareSelectedSongMusic(Song song){
		
		this.song = song;
		
		yield return StartCoroutine(informVirtueMusic(song));
		
		if(shouldPlay){
			yield return StartCoroutine(prepareVideoCache(song));
		}
		
	}

	public IEnumerator prepareNextSong(){
		Song nextSong = null;
		// The search starts at currentSongIndex, the current song included. With 5 songs and a
		// current index of 3, indices 3 and 4 are checked first, then 0 upward.
		for(int i = currentSongIndex;i<BD_LevelManager.instance.songs.Count;i++){
			if(BD_LevelManager.instance.songs[i].isReadyToPlay){
				nextSong = BD_LevelManager.instance.songs[i];
				break;
			}
		}
		if(nextSong == null){
			for(int i = 0;i<BD_LevelManager.instance.songs.Count;i++){
				if(BD_LevelManager.instance.songs[i].isReadyToPlay){
					nextSong = BD_LevelManager.instance.songs[i];
					break;
				}
			}			
		}

		if(nextSong != null){
			BRANELORSysUtil.p("found next song:"+nextSong.SongIndex);

			yield return StartCoroutine(informVirtue(nextSong));

			if(shouldPlay){
				yield return StartCoroutine(prepareVideoCache(nextSong));
			}
		}
	}
	
}
