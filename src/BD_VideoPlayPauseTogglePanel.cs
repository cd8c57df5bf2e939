/*
 * Shows this panel outside sing-along mode and hides it during sing-along.
 */
using UnityEngine;

public class BD_VideoPlayPauseTogglePanel : MonoBehaviour {

	// Use this for initialization
	void Start () {
		this.gameObject.SetActive(! (BD_VideoManager.instance.playMode==BD_VideoManager.PLAY_MODE.sing_along));
	}
	

}
