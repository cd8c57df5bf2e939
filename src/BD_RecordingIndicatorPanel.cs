/*
 * Switches this panel's animator between recording and idle states as the recorder's static events
 * arrive: start and resume trigger recording, while pause and stop trigger idle. The animator is
 * fetched in Awake, which Unity runs before OnEnable subscribes the handlers.
 */
using UnityEngine;
using System.Collections;

public class BD_RecordingIndicatorPanel : MonoBehaviour {

	private Animator animator;

	private void OnEnable() {
		BD_Recorder.onRecordingStarted += BD_Recorder_onRecordingStarted;
		BD_Recorder.onRecordingStopped += BD_Recorder_onRecordingStopped;
		BD_Recorder.onRecordingPaused += BD_Recorder_onRecordingPaused;
		BD_Recorder.onRecordingResumed += BD_Recorder_onRecordingResumed;
	}

	private void OnDisable() {
		BD_Recorder.onRecordingStarted -= BD_Recorder_onRecordingStarted;
		BD_Recorder.onRecordingStopped -= BD_Recorder_onRecordingStopped;
		BD_Recorder.onRecordingPaused -= BD_Recorder_onRecordingPaused;
		BD_Recorder.onRecordingResumed -= BD_Recorder_onRecordingResumed;
	}

	void BD_Recorder_onRecordingResumed ()
	{
		animator.SetTrigger("recording");
	}

	void BD_Recorder_onRecordingPaused ()
	{
		animator.SetTrigger("idle");
	}

	void BD_Recorder_onRecordingStopped ()
	{
		animator.SetTrigger("idle");
	}

	void BD_Recorder_onRecordingStarted ()
	{
		animator.SetTrigger("recording");
	}

	// Use this for initialization
	void Awake () {
		animator = GetComponent<Animator>() ;
	}

	IEnumerator Start(){
		// Outside sing-along mode the panel hides itself, which also runs OnDisable and
		// unsubscribes every handler.
		gameObject.SetActive(BD_VideoManager.instance.playMode == BD_VideoManager.PLAY_MODE.sing_along);
		animator.SetTrigger("recording");
		yield return null;
	}
}
