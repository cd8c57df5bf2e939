/*
 * Saves an image or video file from a path to the device gallery, then shows a localized alert
 * telling whether the save worked. Images are saved through EtceteraAndroid and videos through a
 * Java plugin object. Each public method starts a coroutine that saves, shows the alert, then
 * yields one frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DorroRix;
using SimpleJSON;

public class BRANELORCameraUtil : MonoSingletonBase<BRANELORCameraUtil> {

	public BRANELORCameraUtil() {
	}
	

	void OnEnable()
	{
	}

	
	void OnDisable()
	{
	}

	/// <summary>
	/// Handles an ISN_Result by showing the same success or failure alert that the image coroutine
	/// shows.
	/// </summary>
	void OnImageSaved(ISN_Result result) {
		if (result.IsSucceeded)
		{
			KKHomeManager.instance.alert(TextManager.GetText("Photo Save"), TextManager.GetText("Photo is saved to your photo album"));
		}
		else
		{
			KKHomeManager.instance.alert(TextManager.GetText("Photo Save"), TextManager.GetText("Failed to save photo to photo album"));
		}
	}

	public void savePictureToPhotoroll(string path) {
		StartCoroutine(coSavePictureToPhotoRoll(path));
	}

	IEnumerator coSavePictureToPhotoRoll(string path) {
		// The save call blocks until it returns a result, so the alert is shown in the same frame
		// as the request.
		bool didSave = EtceteraAndroid.saveImageToGallery(path, TextManager.GetText("TITLE_CAREOK"));
		if (didSave)
		{
			KKHomeManager.instance.alert(TextManager.GetText("Photo Save"), TextManager.GetText("Photo is saved to your photo album"));
		}
		else
		{
			KKHomeManager.instance.alert(TextManager.GetText("Photo Save"), TextManager.GetText("Failed to save photo to photo album"));
		}

		yield return null;
	}

	public void saveVideoToPhotoroll(string path, string save_name) {
		StartCoroutine(coSaveVideoToPhotoRoll(path, save_name));
	}

	IEnumerator coSaveVideoToPhotoRoll(string path, string save_name) {
		// The using block disposes the Java class handle afterwards. The plugin object comes from
		// its static instance method and saves the video into a fixed folder under save_name.
		using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.dorrorix.AndroidPlugin"))
		{
			AndroidJavaObject _plugin = pluginClass.CallStatic<AndroidJavaObject>("instance");
			string folder_name = "CareOK";
			bool didSave = _plugin.Call<bool>("saveVideoToGallery", path, folder_name, save_name);


			if (didSave)
			{
				KKHomeManager.instance.alert(TextManager.GetText("VIDEO_SAVE"), TextManager.GetText("VIDEO_SAVED_ANDROID"));
			}
			else
			{
				KKHomeManager.instance.alert(TextManager.GetText("VIDEO_SAVE"), TextManager.GetText("VIDEO_SAVE_FAIL"));
			}
		}


		yield return null;
	}
}
