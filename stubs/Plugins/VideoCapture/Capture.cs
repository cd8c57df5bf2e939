// Stand-in for the Android screen capture plugin's Capture component: keeps whether capturing runs; a stopped capture
// leaves its file (blank: no frames are recorded).
using System.IO;
using UnityEngine;

public class Capture : MonoBehaviour
{
	public bool isRunning { get; private set; }

	public string filePullPath
	{
		get { return Path.Combine(Application.temporaryCachePath, "capture.mp4"); }
	}

	public void StartCapturing()
	{
		isRunning = true;
		Debug.Log("Capture.StartCapturing: " + filePullPath);
	}

	public void StopCapturing()
	{
		isRunning = false;
		Debug.Log("Capture.StopCapturing");
		File.WriteAllBytes(filePullPath, new byte[0]);
	}
}
