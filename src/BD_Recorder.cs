/*
 * Records microphone audio through the Android recorder plugin and announces start, pause, resume
 * and stop through static events. It also plays back the latest recording on this object's audio
 * source. Recording begins by itself one frame after Start, and the file path for playback arrives
 * only through the plugin's stop-finished event.
 */
using UnityEngine;
using System;
using System.Collections;
/*
 * Script for wrapping Recorder API
 */
public class BD_Recorder : MonoBehaviour {

	public static BD_Recorder instance;
	public string fullFilePath;

	public static event System.Action onRecordingStarted;
	public static event System.Action onRecordingPaused;
	public static event System.Action onRecordingResumed;
	public static event System.Action onRecordingStopped;

	// Use this for initialization
	void Awake () {
		instance = this;
	}

	IEnumerator Start(){
		//add to action so we will be here when StopRecording calls the action
		AudioRecorderAndroidManager.stopRecordingFinishedEvent += delegate(string file) {
			// Overwritten on every finished stop; the handler stays subscribed for the object's
			// lifetime.
			fullFilePath = file;
		};
		// Waiting one frame lets the other Start methods of this frame run before recording begins
		// and onRecordingStarted fires.
		yield return null;
		// The name is audioFile followed by the current Unix time, so each start yields a new
		// name.
		string filename = String.Format("audioFile{0}", BRANELORSysUtil.DateTimeToUnixTime(DateTime.Now).ToString());
		Debug.Log("Recording to filename: " + filename);
		AudioRecorderAndroid.startRecording(filename);
		if(onRecordingStarted != null)
			onRecordingStarted();
		yield return null;
	}

	void Update(){
	}

	public void pause(){
		AudioRecorderAndroid.pause();
		if(onRecordingPaused != null)
			onRecordingPaused();
	}

	public void resume(){
		AudioRecorderAndroid.unPause();
		if(onRecordingResumed != null)
			onRecordingResumed();
	}

	public void stop(){
		AudioRecorderAndroid.stopRecording();
		if(onRecordingStopped != null)
			onRecordingStopped();
	}

	public void PlayRecentRecoding(){
		Action<string> onError = delegate(string error){
						Debug.Log(error);
				};
		Action<AudioClip> onFinish = delegate(AudioClip clip) {
			audio.clip = clip;
			audio.Play();
				};
		print(fullFilePath+ ".wav");
		// The path gets .wav appended, and until a stop has finished, fullFilePath keeps its
		// inspector value. Loading runs as a coroutine and errors are only logged.
		StartCoroutine( AudioRecorderAndroid.loadAudioFileAtPath( fullFilePath+ ".wav", onError, onFinish ) );
	}

	public void StopRecentRecording(){
		audio.Stop();
	}

	public void PauseRecentRecording(){
		audio.Pause();
	}

	public void ResumeRecentRecording(){
		audio.Play();
	}

}
