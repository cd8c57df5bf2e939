/*
 * Holds the preview MediaPlayerCtrl as a singleton; openPlayer points it at the recording path as
 * a file URL, and closePlayer stops it.
 */
using UnityEngine;
using DorroRix ;

public class BD_PreviewVideoPlayer : MonoSingletonBase<BD_PreviewVideoPlayer> {
	
	public Transform previewVideoPlayer ;
	public MediaPlayerCtrl player ;
	public BD_PreviewVideoPlayer(){

	}
	
	public void openPlayer(){		
		string filename = BD_VideoPlayerSceneController.instance.getVideoRecordingFullPath() ;
		player.m_strFileName = "file://"+filename ;
	}
	
	public void closePlayer(){
		player.Stop() ;
	}	
}
