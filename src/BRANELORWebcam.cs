/*
 * Shows a live camera feed on a UITexture and keeps it rotated to match landscape orientation.
 * Start waits two frames, picks a device, creates and plays a WebCamTexture, waits one more frame,
 * then applies the rotation. Update applies the rotation again whenever the screen orientation
 * changes. changeCamera switches between the first two devices by stopping the current texture and
 * creating a new one. setPlay pauses or resumes the feed. The static instance field holds the most
 * recently awakened object.
 */
using UnityEngine;
using System.Collections;

	
public class BRANELORWebcam : MonoBehaviour
{
	public static BRANELORWebcam instance;
	private WebCamDevice[] devices;
	private WebCamDevice defaultCamera;
	private WebCamDevice secondaryCamera;
	private WebCamTexture webcamTexture;
	private UITexture texture;
	public Camera cam;
	private ScreenOrientation lastOrientation;
	private float iOSyScaleBase=1F;
	private float camTextureScaleX=1F;
	// Use this for initialization
	void Awake () {
		// Sets the initial size to the screen aspect ratio with a height of 1. For example, a
		// 1920x1080 screen gives (1.78, 1).
		GetComponent<UIStretch> ().initialSize = new Vector2 (Screen.width * 1F / Screen.height,1);
		instance = this;
		lastOrientation = Screen.orientation;
	}

	IEnumerator Start () {
		yield return null;
		yield return null;
		devices = WebCamTexture.devices;
		if (devices.Length == 0) {
			print("no camera");
		} else if (devices.Length == 1) {
			defaultCamera = devices[0];
		} else if (devices.Length > 1) {
			// With two or more devices, the second device becomes the default only when it is
			// front-facing. Otherwise the first device is the default.
			if(devices[1].isFrontFacing){
				secondaryCamera = devices[0];
				defaultCamera = devices[1];
			}else{
				defaultCamera = devices[0];
				secondaryCamera = devices[1];
			}
		}
		print("webcam fps request:30");
		// Requests a square capture, Screen.width on each side, at 30 fps. These values are
		// requests, and the device may deliver something different.
		webcamTexture = new WebCamTexture (defaultCamera.name, Screen.width, Screen.width, 30);
		webcamTexture.Play ();
		
		texture = GetComponent<UITexture> ();
		texture.mainTexture = webcamTexture;
		print("texture: "+texture);
		yield return null;

		adjustYScale();
	}

	/// <summary>
	/// Landscape left uses no rotation and landscape right rotates 180 degrees about Z. A
	/// front-facing camera adds a 180-degree turn about Y, which mirrors the image. Other
	/// orientations keep the current rotation.
	/// </summary>
	void adjustYScale(){
		if(Screen.orientation == ScreenOrientation.LandscapeLeft){
			print("rotate:0");
			texture.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
			if(defaultCamera.isFrontFacing){
				texture.transform.localRotation = Quaternion.Euler(new Vector3(0,180,0));
			}
			
		}else if(Screen.orientation == ScreenOrientation.LandscapeRight){
			print("rotate:180");
			texture.transform.localRotation = Quaternion.Euler(new Vector3(0,0,180));
			if(defaultCamera.isFrontFacing){
				texture.transform.localRotation = Quaternion.Euler(new Vector3(0,180,180));
			}
		}
	}
	void Update () {
		if(lastOrientation != Screen.orientation){
			lastOrientation = Screen.orientation;
			adjustYScale();
		}
	}
	
	public bool isCameraChangable(){
		return devices.Length>1;
	}
	
	public void changeCamera() {
		if (devices.Length > 1) {
			// Whichever of the first two devices is not current becomes the default, so repeated
			// calls alternate between them.
			if(devices[0].Equals(defaultCamera)){
				secondaryCamera = devices[0];
				defaultCamera = devices[1];
			}else{
				defaultCamera = devices[0];
				secondaryCamera = devices[1];
			}
			if(defaultCamera.isFrontFacing){
				camTextureScaleX = 0.8F;
				print("flip front cam");
				texture.transform.localScale = new Vector3(1,1,1);
			}else{
				camTextureScaleX = 1;
				texture.transform.localScale = Vector3.one;
			}
			// Stops the old texture before a texture is created for the newly chosen device.
			setDestroy();
			print("webcam fps request:30");
			webcamTexture = new WebCamTexture (defaultCamera.name, Screen.width, Screen.width, 30);
			webcamTexture.Play ();
			texture = GetComponent<UITexture> ();
			texture.mainTexture = webcamTexture;
		}
		adjustYScale();
	}
	
	public void setDestroy(){
		if(webcamTexture!=null){
			webcamTexture.Stop();
		}
	}
	
	
	public void setPlay(bool play){
		if(play){
			if(webcamTexture!=null){
				webcamTexture.Play();
			}
		}else{
			if(webcamTexture!=null){
				webcamTexture.Pause();
			}
		}
	}
}
