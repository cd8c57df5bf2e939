/*
 * In Awake, sets the media player to play the cached video full screen, scaled X to Y at its
 * parent's origin. In sing-along mode it also turns off the target camera.
 */
using UnityEngine;
using KGFUtils;

public class BD_VIdeoManagerBehavior : MonoBehaviour {
	public MediaPlayerCtrl mediaPlayer;
	public Camera targetCamera;


	void Awake(){
			mediaPlayer.transform.localScale = Vector3.one;
			mediaPlayer.transform.localPosition = Vector3.zero;
			mediaPlayer.m_bFullScreen=true;
			mediaPlayer.m_ScaleValue = MediaPlayerCtrl.MEDIA_SCALE.SCALE_X_TO_Y;
			mediaPlayer.m_strFileName = BD_VideoManager.instance.getCache();
		
		if(BD_VideoManager.instance.playMode==BD_VideoManager.PLAY_MODE.sing_along){
			targetCamera.enabled=false;
		}
	}
}
