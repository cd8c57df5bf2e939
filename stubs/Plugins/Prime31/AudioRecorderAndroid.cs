// Stand-in for Prime31's AudioRecorderAndroid: records no sound; keeps the recorder's state and reports the file path when recording stops.
using System;
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Instead of recording sound, this stub keeps a path and a paused flag, and stopRecording reports
/// the path only if a recording was started. loadAudioFileAtPath gives a one-sample silent clip,
/// not the file's audio.
/// </summary>
public static class AudioRecorderAndroid
{
	static string recordingPath;
	static bool paused;

	public static void startRecording(string filename)
	{
		recordingPath = Path.Combine(Application.persistentDataPath, filename);
		paused = false;
		Debug.Log("AudioRecorderAndroid.startRecording: " + recordingPath);
	}

	public static void pause()
	{
		paused = true;
		Debug.Log("AudioRecorderAndroid.pause");
	}

	public static void unPause()
	{
		paused = false;
		Debug.Log("AudioRecorderAndroid.unPause");
	}

	public static void stopRecording()
	{
		string path = recordingPath;
		recordingPath = null;
		Debug.Log("AudioRecorderAndroid.stopRecording" + (paused ? " (paused)" : string.Empty));
		paused = false;
		if (path != null)
			AudioRecorderAndroidManager.fireStopRecordingFinished(path);
	}

	public static IEnumerator loadAudioFileAtPath(string path, Action<string> onError, Action<AudioClip> onFinish)
	{
		yield return null;
		if (!File.Exists(path))
		{
			if (onError != null)
				onError("no audio file at " + path);
			yield break;
		}
		if (onFinish != null)
			onFinish(AudioClip.Create(Path.GetFileNameWithoutExtension(path), 1, 1, 44100, false));
	}
}
