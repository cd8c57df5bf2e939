/*
 * Drives one song thumbnail through four states, each shown by switching four panels on or off,
 * and handles taps according to the state. Start reads the song at songIndex and shows it as
 * locked or inactive from its unlock flag and price. Once the asset downloader is ready, it marks
 * the song active if the bundle is cached. Download progress and finish events for this bundle
 * move it to downloading, then to active or back to inactive. A tap plays an active song,
 * downloads an inactive one, or offers to unlock a locked one for stars.
 */
using UnityEngine;
using System.Collections;

public class BD_SongThumPanel : MonoBehaviour {
	public int songIndex;



	public enum STATE{
		locked, inactive, active, downloading
	}
	public string bundle_name;
	public GameObject panelActive;
	public GameObject panelInactive;
	public GameObject panelDownloading;
	public GameObject panelLocked;
	public UISprite spriteProgress;
	public string sfx_downloadComplete;
	public UILabel lblTitle;
	public UILabel lblPrice;

	public UISprite[] thumbs;

	public Song song;
	private string assetUrl;

	public STATE state;

	void OnEnable () {

		BRANELORAssetDownloader.OnDownloadAsset += HandleOnDownloadAsset;
		BRANELORAssetDownloader.OnDownloadAssetFinished += HandleOnDownloadAssetFinished;

	}
	void OnDisable () {
		BRANELORAssetDownloader.OnDownloadAsset -= HandleOnDownloadAsset;
		BRANELORAssetDownloader.OnDownloadAssetFinished -= HandleOnDownloadAssetFinished;
	}
	void HandleOnDownloadAssetFinished (string assetUrl, bool success)
	{
		// Every panel receives every download event. Only the panel whose bundle URL equals the
		// event URL reacts.
		if(BRANELORAssetDownloader.instance.getAssetUrl(bundle_name).Equals(assetUrl)){
			if(success){
				setStateActive();
				BRANELORSysUtil.playSafe(sfx_downloadComplete);
			}else{
				setStateInactive();
			}

		}
	}

	void HandleOnDownloadAsset (string assetUrl, float progress)
	{
		if(BRANELORAssetDownloader.instance.getAssetUrl(bundle_name).Equals(assetUrl)){
			// The state switches only on the first progress event, so the panels are not switched
			// again on each update.
			if(state != STATE.downloading){
				setStateDownloading();
			}
			spriteProgress.fillAmount = progress;
		}
	}



	/// <summary>
	/// Locked shows the inactive panel with the locked panel on top of it.
	/// </summary>
	void setStateLocked(){
		state = STATE.locked;
		panelActive.gameObject.SetActive(false);
		panelInactive.gameObject.SetActive(true);
		panelDownloading.gameObject.SetActive(false);
		panelLocked.gameObject.SetActive(true);
	}
	void setStateActive(){
		state = STATE.active;
		panelActive.gameObject.SetActive(true);
		panelInactive.gameObject.SetActive(false);
		panelDownloading.gameObject.SetActive(false);
		panelLocked.gameObject.SetActive(false);
	}
	void setStateInactive(){
		state = STATE.inactive;
		panelActive.gameObject.SetActive(false);
		panelInactive.gameObject.SetActive(true);
		panelDownloading.gameObject.SetActive(false);
		panelLocked.gameObject.SetActive(false);
	}

	void setStateDownloading(){
		state = STATE.downloading;
		panelActive.gameObject.SetActive(false);
		panelInactive.gameObject.SetActive(false);
		panelDownloading.gameObject.SetActive(true);
		panelLocked.gameObject.SetActive(false);
	}
	void updateThumbs()
	{

		// Every thumb gets the same atlas from the shared info bundle and the song's sprite name.
		UIAtlas atlas = BD_LevelManager.infoAssetBundle.Load("thumbnail", typeof(UIAtlas)) as UIAtlas;
		foreach(var thumb in thumbs){
			thumb.atlas = atlas;
			thumb.spriteName = song.SongThumbSprite;
		}
		
	}
	IEnumerator Start () {

		song = BD_LevelManager.instance.songs[songIndex];

		lblPrice.text = song.price.ToString(AppConfig.kScoreFormat);

		yield return null;
		if(song.unlocked.val == 1 || song.price == 0){
			setStateInactive();
		}else{
			setStateLocked();
		}
		updateThumbs();
		// From this point the download handlers match against this song's bundle.
		bundle_name = song.Bundle;

		// The title is read by reflection from the field SongName_ plus the current language code.
		// Each language in use therefore needs a matching field on Song.
		lblTitle.text = (string)song.GetType().GetField("SongName_"+TextManager.Lang).GetValue(song);

		while(!BRANELORAssetDownloader.instance.isAssetDownloaderReady())
		{
			yield return null;
		}
		print("asset downloader ready");

		bool isSongAvailble = BRANELORAssetDownloader.instance.isAssetCached(bundle_name);

		print(bundle_name+":"+isSongAvailble);


		// An uncached bundle keeps the locked or inactive state set above.
		if(isSongAvailble){
			setStateActive();
		}
	}

	public bool isSongBundleAvailable(){
		return BRANELORAssetDownloader.instance.isBundleNameValid(song.Bundle);
	}

	IEnumerator onSongSelected(){
		// Taps do nothing until the downloader is ready.
		while(!BRANELORAssetDownloader.instance.isAssetDownloaderReady())
		{
			yield return null;
		}
		if(state == STATE.active){
			print("play song"+bundle_name);
			yield return StartCoroutine(BD_VideoManager.instance.prepareSelectedSong(song));
			// The video scene loads only if the player accepted the virtue dialog. A decline or a
			// failed bundle or video load clears shouldPlay.
			if(BD_VideoManager.instance.shouldPlay){	
				LoadSceneManager.LoadLevel("level_video_player");
			}
		}else if(state == STATE.inactive){
			
			print("download song"+bundle_name+" internet:"+Application.internetReachability.ToString());
			// A download needs a valid bundle name and network access; otherwise an alert says
			// which one is missing.
			if(isSongBundleAvailable()){
				if(Application.internetReachability != NetworkReachability.NotReachable){
					yield return StartCoroutine(BRANELORAssetDownloader.instance.loadAsset(bundle_name,true));
				}else{
					yield return StartCoroutine(BRANELORServerUtil.instance.alert(TextManager.GetText("NO_INTERNET_TITLE"), TextManager.GetText("NO_INTERNET_BODY")));
				}
			}else{
				yield return StartCoroutine(BRANELORServerUtil.instance.alert(TextManager.GetText("ASSET_NOT_AVAILABLE_TITLE"),TextManager.GetText("ASSET_NOT_AVAILABLE_BODY")));
			}
			
			
		}else if(state == STATE.locked){
			UIMCSMessageBox box = KKHomeTools.createMsgBox(TextManager.GetText("SONG_UNLOCK_CONFIRM_TITLE"), TextManager.GetText("SONG_UNLOCK_CONFIRM_BODY"), TextManager.GetText("YES"), TextManager.GetText("NO"));

			yield return StartCoroutine(box.show());

			// The result is read before the box is closed.
			UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT result = box.dialogResult;

			box.close();

			if(result == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.positive)
			{
				if(BD_PlayerData.instance.isPriceAffordable(song.price))
				{
					// Stars are spent by adding the negative price. The panel then becomes
					// inactive, so the next tap downloads the song.
					BD_PlayerData.instance.addStar(song.price*-1);

					BD_LevelManager.instance.unlockSong(song);

					setStateInactive();	

					KKHomeManager.instance.alert(TextManager.GetText("SONG_UNLOCKED_TITLE"), TextManager.GetText("SONG_UNLOCKED_BODY"));	
				}else{

					UIMCSMessageBox box2 = KKHomeTools.createMsgBox(TextManager.GetText("STARSHOP_OPEN_CONFIRM_TITLE"), TextManager.GetText("STARSHOP_OPEN_CONFIRM_BODY"), TextManager.GetText("YES"), TextManager.GetText("NO"));
					
					yield return StartCoroutine(box2.show());
					
					UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT result2 = box2.dialogResult;
					
					box2.close();
					
					if(result2 == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.positive)
					{
						// If the player cannot afford the song and agrees, the star shop opens
						// without this coroutine waiting for it.
						StartCoroutine(BRANELORHomeController.instance.coOpenStarShop());
					}
				}
			}
		}
	}
}
