/*
 * Photo editor for stickers: touch or right-click down raycasts the GUI layer to select a sticker,
 * dragging moves it, pinch scales it and rotate spins it, and release deselects it. All gesture
 * handlers are subscribed in OnEnable and removed in OnDisable. loadPhoto loads a saved screenshot
 * from persistent storage into the target texture, putSticker adds stickers near the centre, and
 * the save handler asks for confirmation before saving that same file to the photo roll.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;

public class BD_EditPicturePanel : MonoBehaviour {

	public UITexture target;
	public BD_Sticker stickerPrefab;
	public UIPanel stickerAnchor;
	public UIPanel panelLoading;
	public Camera guicam;

	public BD_Sticker selectedSticker;
	float lastRotateMagnitute;
	float lastMagnitude;
	public Vector3 stickerPosDragOffset;

	void OnEnable()
	{
		Gesture.onTouchDownE +=HandleonTouchDownE;
		// Right mouse down shares the touch-down handler, so mouse and touch select stickers the
		// same way.
		Gesture.onMouse1DownE += HandleonTouchDownE;
		Gesture.onMouse1UpE += HandleonMouse1UpE;
		Gesture.onTouchUpE += HandleonTouchUpE;

		Gesture.onDraggingE += HandleonDraggingE;
		Gesture.onPinchE += HandleonPinchE;
		Gesture.onRotateE += HandleonRotateE;


	}

	void HandleonTouchUpE (Vector2 pos)
	{
		releaseStickerSelection();	
	}

	void HandleonMouse1UpE (Vector2 pos)
	{
		releaseStickerSelection();
	}


	void OnDisable()
	{

		Gesture.onTouchDownE -=HandleonTouchDownE;
		Gesture.onMouse1DownE -= HandleonTouchDownE;
		Gesture.onMouse1UpE -= HandleonMouse1UpE;
		Gesture.onTouchUpE -= HandleonTouchUpE;
		Gesture.onDraggingE -= HandleonDraggingE;
		Gesture.onPinchE -= HandleonPinchE;
		Gesture.onRotateE -= HandleonRotateE;
	}

	void Awake()
	{
		// The GUI camera is taken from a parent, so this panel must sit under a camera.
		guicam = GetComponentInParent<Camera>();
	}

	void HandleonRotateE (RotateInfo RI)
	{
		BRANELORSysUtil.p("RI:"+RI.magnitude);

		// Rotation applies only when the last and current magnitudes share a sign and exceed 3 in
		// size, so the first event in a new direction only records its sign.
		if(selectedSticker != null)
		{
			if(lastRotateMagnitute > 0 && RI.magnitude > 3.0f)
			{
				selectedSticker.transform.Rotate(0,0,RI.magnitude*-1);
			}
			else if(lastRotateMagnitute < 0 && RI.magnitude < -3.0f)
			{
				selectedSticker.transform.Rotate(0,0,RI.magnitude*-1);
			}

			lastRotateMagnitute=RI.magnitude;
		}
	}

	void HandleonPinchE (PinchInfo PI)
	{
		BRANELORSysUtil.p("PI:"+PI.magnitude);
		if(selectedSticker != null)
		{
			// Positive pinch magnitude shrinks by 0.3 and negative grows by 0.3, clamped to 0.8 to
			// 2.5; from 1.0 one shrink step gives 0.7, clamped to 0.8. Like rotation, it needs two
			// same-signed events in a row.
			if(lastMagnitude > 0 && PI.magnitude > 3.0f)
			{
				float scale;
				scale= Mathf.Clamp(selectedSticker.transform.localScale.x - 0.3f, 0.8f, 2.5f); 
				selectedSticker.transform.localScale = new Vector3(scale, scale, 1);
			}
			else if(lastMagnitude < 0 && PI.magnitude < -3.0f)
			{
				float scale;
				scale= Mathf.Clamp(selectedSticker.transform.localScale.x + 0.3f, 0.8f, 2.5f); 
				selectedSticker.transform.localScale = new Vector3(scale, scale, 1);
			}

			lastMagnitude=PI.magnitude;
		}

	}

	void HandleonDraggingE (DragInfo dragInfo)
	{

		if(selectedSticker != null)
		{
			Vector3 mousePos = guicam.ScreenToWorldPoint(new Vector3(dragInfo.pos.x, dragInfo.pos.y, 0));
			
			// Adds the offset recorded at touch down so the sticker keeps its grab point instead
			// of jumping its centre under the finger.
			selectedSticker.transform.position = new Vector3(mousePos.x, mousePos.y, selectedSticker.transform.position.z)
				+ new Vector3(stickerPosDragOffset.x,stickerPosDragOffset.y, 0) ; // object must stay in Z 0
		
		}
	}
	void HandleonTouchDownE(Vector2 pos)
	{
		RaycastHit hit;
		Ray ray = guicam.ScreenPointToRay(pos);
		
		// Only colliders on the GUI layer within 100 units can be hit.
		var layerMask = 1 << LayerMask.NameToLayer("GUI");
		if (Physics.Raycast(ray, out hit, 100f, layerMask))
		{
			print(hit.collider.gameObject.name);
			var sticker = hit.collider.gameObject.GetComponent<BD_Sticker>();
			if(sticker != null)
			{
				sticker.setSelected(true);
				selectedSticker = sticker;
				// Offset from the touch point to the sticker centre in world space, used by every
				// following drag.
				stickerPosDragOffset = selectedSticker.transform.position - guicam.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));
			}
		}
	}

	/// <summary>
	/// Called on touch up or right mouse up; clears selection even if none was set.
	/// </summary>
	void releaseStickerSelection()
	{
		if(selectedSticker != null)
			selectedSticker.setSelected(false);
		
		selectedSticker = null;
	}

	public void loadPhoto()
	{
		StartCoroutine(coLoadPhoto());
	}
	IEnumerator coLoadPhoto()
	{		
		// Shows the loading panel and yields a frame so it draws before the file read.
		panelLoading.gameObject.SetActive(true);
		yield return null;
		var path = Path.Combine(Application.persistentDataPath, "app_screenshot.png");
		var www = new WWW("file://"+path);
		yield return www;
		
		print("www.error"+www.error);
		
		if(www.error == null)
		{
			print("www.texture:"+www.texture.width + ","+www.texture.height);
			// Images 8 pixels wide or smaller are ignored, leaving the current texture.
			if(www.texture.width> 8)
			{

				// First load only: creates an unlit transparent material with a 2048x2048 RGBA
				// texture; later loads reuse that texture.
				if(target.material == null)
				{
					var m = new Material(Shader.Find("Unlit/Transparent Colored"));
					target.material = m;

					target.material.mainTexture = new Texture2D(2048,2048, TextureFormat.RGBA32, false);
					print("maint tex :"+target.material.mainTexture);

				}
				www.LoadImageIntoTexture(target.material.mainTexture as Texture2D);
				print("loaded maint tex :"+target.material.mainTexture.width);

			}
			

			
		}
		yield return null;
		panelLoading.gameObject.SetActive(false);
	}


	public void putSticker(string n)
	{
		var s = BRANELORSysUtil.createCenteredChild<BD_Sticker>(stickerAnchor.transform, stickerPrefab.gameObject);
		s.transform.localScale = Vector3.one;
		// Random offset of -100 to 99 in x and y so stacked stickers don't overlap exactly.
		s.transform.localPosition += new Vector3(UnityEngine.Random.Range(-100, 100), UnityEngine.Random.Range(-100, 100), 0);
		s.setSticker(n);
		AudioController.Play("sfx_sticker_pop");
	}

	void onClickSavePhotoRoll()
	{
		// Saves the same screenshot file loadPhoto reads; declining does nothing.
		KKHomeManager.instance.confirm(TextManager.GetText("Photo Save"), TextManager.GetText("Do you want to save photo to your photo album?"),
		                  ()=>{
			var savePath = Path.Combine(Application.persistentDataPath, "app_screenshot.png");
			DorroRix.MonoSingletonBase<BRANELORCameraUtil>.instance.savePictureToPhotoroll(savePath);
		}, ()=>{
			
		});

	}
}
