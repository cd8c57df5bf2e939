// Stand-in for iOS Native's IOSCamera: the album has no pictures unless the host puts one in pickedImage, and the pick is answered at once through OnImagePicked.
using System;
using UnityEngine;

public class IOSCamera
{
	static IOSCamera current;

	// The picture the player picks from the album, or null when they pick none (the host may set it).
	public static Texture2D pickedImage;

	public event Action<IOSImagePickResult> OnImagePicked;

	public static IOSCamera instance
	{
		get
		{
			if (current == null)
				current = new IOSCamera();
			return current;
		}
	}

	public void GetImageFromAlbum()
	{
		Debug.Log("IOSCamera.GetImageFromAlbum" + (pickedImage == null ? ": nothing picked" : string.Empty));
		IOSImagePickResult result = new IOSImagePickResult(pickedImage);
		if (OnImagePicked != null)
			OnImagePicked(result);
	}
}
