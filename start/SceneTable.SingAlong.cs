// The host's table, the song game's sing-along: in `level_video_player` the recorder and its indicator,
// the recording's preview and save buttons and the preview player; on the song's result box the WeChat
// share panels (save, share the game, upload the recording and share its link).
using UnityEngine;

public static partial class SceneTable
{
	static void RegisterSingAlong()
	{
		Host.Prefabs["UI/panel video preview player"] = PreviewPlayerBox;
		Host.Prefabs["preview video player"] = PreviewVideoPlayer;
		Host.Prefabs["UI/panel loading upload progress"] = UploadProgressBox;
		Host.Prefabs["UI/panel song music finished box"] = () => SharePanels(SongFinishedBox("panel song music finished box"));
		Host.Prefabs["UI/panel song finished box"] = () => SharePanels(SongFinishedBox("panel song finished box"));
	}

	// The video scene's sing-along part: the microphone recorder and its indicator, the panel with the
	// recording's preview and save buttons, the camera util that saves to the gallery, the WeChat bridge.
	static void AddSingAlong(GameObject controller, Transform anchor)
	{
		controller.GetComponent<BD_VideoPlayerSceneController>().previewPlayerPrefab = Host.LoadPrefab("preview video player");
		Host.Make("BRANELORCameraUtil", typeof(BRANELORCameraUtil));
		if (BRANELORWechatManager.instance == null)
			Host.Make("BRANELORWechatManager", typeof(BRANELORWechatManager)).GetComponent<BRANELORWechatManager>().app_id = "wx0000000000000000";

		GameObject indicator = Host.Make("pnlRecordingIndicator", anchor, typeof(UIPanel), typeof(Animator), typeof(BD_RecordingIndicatorPanel));
		Sprite("rec", indicator.transform, "icon_recording");
		// The recorder under its indicator: out of sing-along the panel switches itself off before it records.
		Host.Make("BD_Recorder", indicator.transform, typeof(AudioSource), typeof(BD_Recorder));

		GameObject recording = Host.Make("pnlRecordingPlayer", anchor, typeof(UIPanel), typeof(BD_RecordingPlayerPanel));
		BD_RecordingPlayerPanel panel = recording.GetComponent<BD_RecordingPlayerPanel>();
		panel.togglePlay = Host.Make("togglePlay", recording.transform, typeof(BoxCollider), typeof(UIToggle)).GetComponent<UIToggle>();
		Button("btnPreview", recording.transform, recording, "openPreviewPlayer", "Preview");
		Button("btnSaveRecording", recording.transform, recording, "onClickSavePreviewToPhotoRoll", "Save");
	}

	// What the scene controller instantiates to play the recording back.
	static GameObject PreviewVideoPlayer()
	{
		GameObject go = Host.Make("preview video player", typeof(MediaPlayerCtrl), typeof(BD_PreviewVideoPlayer));
		BD_PreviewVideoPlayer p = go.GetComponent<BD_PreviewVideoPlayer>();
		p.previewVideoPlayer = go.transform;
		p.player = go.GetComponent<MediaPlayerCtrl>();
		return go;
	}

	// The preview's box: its seek slider and close button; it closes itself at the end. (No pause toggle:
	// NGUI's toggle reports its first state at Start, before the control has found the preview's player.)
	static GameObject PreviewPlayerBox()
	{
		GameObject root = MessageBox("panel video preview player", null, "", "", null, "Close", typeof(BD_PrevewPlayerMessageBox), typeof(BD_PreviewVideoPlayControl), typeof(Animator));
		BD_PreviewVideoPlayControl control = root.GetComponent<BD_PreviewVideoPlayControl>();
		control.controllerAnimator = root.GetComponent<Animator>();
		control.slider = Host.Make("slider", root.transform, typeof(BoxCollider), typeof(UISlider)).GetComponent<UISlider>();
		control.slider.thumb = Sprite("thumb", control.slider.transform, "slider_thumb").transform;
		Host.LeaveUnset(control, "mediaPlayer");
		return root;
	}

	static GameObject UploadProgressBox()
	{
		GameObject root = MessageBox("panel loading upload progress", null, "Uploading", "", null, null, typeof(UIMCSMessageBox), typeof(UIMCSUploadProgressWindow));
		UIMCSUploadProgressWindow w = root.GetComponent<UIMCSUploadProgressWindow>();
		w.progressBar = Host.Make("progressBar", root.transform, typeof(UISlider)).GetComponent<UISlider>();
		w.lblProgress = Label("lblProgress", root.transform, "0%");
		return root;
	}

	// The two share panels of the result box: the first saves the recording (sing-along) or shares the
	// game's link; the second (sing-along only) uploads the recording and shares its link.
	static GameObject SharePanels(GameObject box)
	{
		GameObject go = Host.Make("pnlWechatShare", box.transform, typeof(UIMCS_Panel_WechatLoginBtns));
		UIMCS_Panel_WechatLoginBtns share = go.GetComponent<UIMCS_Panel_WechatLoginBtns>();
		share.behavior = UIMCS_Panel_WechatLoginBtns.BEHAVIOR.dialog;
		share.share = UIMCS_Panel_WechatLoginBtns.SHARE.link;
		share.shareType = UIMCS_Panel_WechatLoginBtns.ShareRewardType.none;
		share.label = Label("lblShare", go.transform, "");
		share.shareBtn = Button("btnShare", go.transform, go, "coShareFromSongFinishResult", "Share").gameObject;
		share.downloadBtn = Button("btnDownload", go.transform, go, "onClickShare", "Save").gameObject;
		share.shareBtnForWechat = Button("btnShareWechat", go.transform, go, "coShareFromWechatSongFinishResult", "WeChat").gameObject;
		Host.LeaveUnset(share, "loginBtn", "logoutBtn");

		GameObject modify = Host.Make("pnlWechatUpload", box.transform, typeof(UIMCS_Panel_ModifyWechatLoginBtns));
		UIMCS_Panel_ModifyWechatLoginBtns upload = modify.GetComponent<UIMCS_Panel_ModifyWechatLoginBtns>();
		upload.behavior = UIMCS_Panel_ModifyWechatLoginBtns.BEHAVIOR.dialog;
		upload.shareBtn = Button("btnUploadShare", modify.transform, modify, "coShareFromSongFinishResult", "Upload and share").gameObject;
		Host.LeaveUnset(upload, "loginBtn", "logoutBtn");
		return box;
	}
}
