/*
 * Runs the video player scene. On load it stores itself in the static instance, frees unused
 * assets and stops the background music. In sing-along mode it starts and stops screen capture,
 * microphone and recorder through the Capture reference, and tracks this in isRecording so that
 * pausing the app ends a recording in progress. goHome tears down the webcam, ends recording and
 * shows loading before it loads the home scene. At most one preview player is kept in p, and
 * opening a new one first closes and destroys the old one.
 */
using System;
using System.Collections;
using DorroRix;
using UnityEngine;

public class BD_VideoPlayerSceneController : UIMCSBaseWin
{
	public static BD_VideoPlayerSceneController instance;
	
	public Capture CaputureAndroid;
	public GameObject previewPlayerPrefab;
	bool isRecording = false;
	BD_PreviewVideoPlayer p;
	
	
	void Awake (){
		instance = this;	
		// Unload memory.
		Resources.UnloadUnusedAssets();
	}
	
	public override void Start()
	{
		AudioController.StopMusic();
	}
	
	void OnApplicationPause(bool pauseStatus) {
		// Only the pause transition is handled; resuming does nothing here.
		if(pauseStatus == true) {
			//-숨겼을 때
			if(isRecording == true) {
				closeVideoRecording(false);
			}
		}
	}

	IEnumerator goHome () {
		if(BRANELORWebcam.instance != null) {
			BRANELORWebcam.instance.setDestroy();
		}
		yield return null;
		closeVideoRecording(true);
		KKHomeTools.setLoading(true);
		// Holds the loading state for 1.5 seconds and one more frame before the home scene load
		// starts.
		yield return new WaitForSeconds(1.5f);
		yield return null;
		LoadSceneManager.LoadLevel("home");
	}
	
	public void closeVideoRecording(bool discardVideo=false) {
		GetComponent<BD_VideoPlayControl>().mediaPlayer.Stop();
		
		// Capture, microphone and recorder are touched only in sing-along mode; other modes just
		// stop media playback.
		if(BD_VideoManager.instance.playMode == BD_VideoManager.PLAY_MODE.sing_along) {
			if(CaputureAndroid.isRunning) {
                CaputureAndroid.StopCapturing();
            }
            if(Microphone.IsRecording(Microphone.devices[0])) { //-녹화중 나가면 닫고
                Debug.Log("Microphone.IsRecording: ->force end");
                Microphone.End(Microphone.devices[0]);
			}		
			BD_Recorder.instance.stop();
			isRecording  = false;
		}
	}
	
	public void startVideoRecording() {
	    if(BD_VideoManager.instance.playMode == BD_VideoManager.PLAY_MODE.sing_along) {
			if(!CaputureAndroid.isRunning) {
				CaputureAndroid.StartCapturing();
			}
			isRecording = true;
	    }
	}
	
	public String getVideoRecordingFullPath() {
		return CaputureAndroid.filePullPath;
	}
	
	public void openPreviewPlayer() {
		closePreviewPlayer();
		
		// Because closePreviewPlayer runs first, the reference to an earlier preview is never lost
		// while that preview is still open.
		p = (Instantiate(previewPlayerPrefab) as GameObject).GetComponent<BD_PreviewVideoPlayer>();
		print("previewPlayerPrefab:"+p);
		
		p.openPlayer();
	}
	
	public void closePreviewPlayer() {
		if(p != null) {
			p.closePlayer();
			Destroy(p.gameObject);
		}
	}	
}
