/*
 * Shown only in sing-along mode, this panel previews a video recording in a message box and, after
 * the user confirms, saves it to the photo roll under a timestamped name. The preview coroutine
 * keeps the preview player open until the message box's show coroutine ends, then closes both.
 */
using UnityEngine;
using System;
using System.Collections;

public class BD_RecordingPlayerPanel : MonoBehaviour {

	public UIToggle togglePlay;
	public PLAY_STATE state = PLAY_STATE.stopped;

	void OnEnable(){
		MCSiVidCapProManager.OnPhotoRollSaveResult += MCSiVidCapProManager_OnPhotoRollSaveResult;
	}

	void OnDisable(){
		MCSiVidCapProManager.OnPhotoRollSaveResult -= MCSiVidCapProManager_OnPhotoRollSaveResult;
	}
	// Use this for initialization
	void Start () {
		gameObject.SetActive(BD_VideoManager.instance.playMode == BD_VideoManager.PLAY_MODE.sing_along);
		state = PLAY_STATE.stopped;
	}
	
	public void OnClickTogglePlay(){
	}

	IEnumerator openPreviewPlayer(){
		print("openPreviewPlayer");
		BD_VideoPlayerSceneController.instance.openPreviewPlayer();
		BD_PrevewPlayerMessageBox msgBox = BRANELORSysUtil.createUI<BD_PrevewPlayerMessageBox>("panel video preview player");
		yield return StartCoroutine( msgBox.show());
		BD_VideoPlayerSceneController.instance.closePreviewPlayer();
		msgBox.close();
	}

	void onClickSavePreviewToPhotoRoll(){

		// Gives REC_ followed by fourteen digits of local time, from year down to second.
		string recording_name = string.Format("{0}_{1}", "REC", DateTime.Now.ToString("yyyyMMddHHmmss"));

		// Path and name are taken before the dialog opens, so the save uses the values from the
		// moment of the click; cancelling does nothing.
		string path=  BD_VideoPlayerSceneController.instance.getVideoRecordingFullPath();

		KKHomeManager.instance.confirm(TextManager.GetText("VIDEO_SAVE"),TextManager.GetText("VIDEO_SAVE_CONFIRM"), 
		      () => {
				print("path:" + path);
				DorroRix.MonoSingletonBase<BRANELORCameraUtil>.instance.saveVideoToPhotoroll(path, recording_name );
			},
		() => {});
		
	}

	public enum PLAY_STATE{
		stopped=0,
		playing=1,
	}

	void MCSiVidCapProManager_OnPhotoRollSaveResult (iVidCapProEdit.StatusCode obj)
	{

	}
}
