/*
 * Sets itself as the static instance, then deactivates its entire root object unless the video
 * manager's play mode is sing_along.
 */
using UnityEngine;

	
public class BRANELORWebcamPIP : MonoBehaviour
{
	public static BRANELORWebcamPIP instance;
	private WebCamDevice[] devices;
	private WebCamDevice defaultCamera;
	private WebCamDevice secondaryCamera;
	private WebCamTexture webcamTexture;
	private UITexture texture;
	// Use this for initialization
	void Awake () {
		instance = this;
		transform.root.gameObject.SetActive(BD_VideoManager.instance.playMode==BD_VideoManager.PLAY_MODE.sing_along);
	}
}
