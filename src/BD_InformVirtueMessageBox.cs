/*
 * Button handlers that set the video play mode to plain play or sing-along.
 */
using UnityEngine;

public class BD_InformVirtueMessageBox : MonoBehaviour {

	public void OnClickPlayNWatch()
	{

		BD_VideoManager.instance.playMode = BD_VideoManager.PLAY_MODE.play;
	}
	
	public void OnClickSingAlong()
	{
		BD_VideoManager.instance.playMode = BD_VideoManager.PLAY_MODE.sing_along;
	}
}
