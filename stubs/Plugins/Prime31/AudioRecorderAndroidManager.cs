// Stand-in for Prime31's AudioRecorderAndroidManager: the event that reports a finished recording's path (without its extension).
using System;

public static class AudioRecorderAndroidManager
{
	public static event Action<string> stopRecordingFinishedEvent;

	internal static void fireStopRecordingFinished(string path)
	{
		if (stopRecordingFinishedEvent != null)
			stopRecordingFinishedEvent(path);
	}
}
