// Stand-in for Easy Movie Texture's MediaPlayerCtrl: draws no picture; a movie named by m_strFileName loads and plays, and its position runs with game time to a fixed duration and the END state.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
	public enum MEDIAPLAYER_STATE
	{
		NOT_READY,
		READY,
		END,
		PLAYING,
		PAUSED,
		STOPPED
	}

	public enum MEDIA_SCALE
	{
		SCALE_X_TO_Y
	}

	// The length in milliseconds every movie has here (the host may change it).
	public static int movieDuration = 60000;

	public string m_strFileName = string.Empty;
	public bool m_bFullScreen;
	public MEDIA_SCALE m_ScaleValue;

	string loadedFileName = string.Empty;
	MEDIAPLAYER_STATE state = MEDIAPLAYER_STATE.NOT_READY;
	float positionMs;

	void Update()
	{
		// A new file name loads that movie and starts it, as the player does on its own.
		if (!string.IsNullOrEmpty(m_strFileName) && m_strFileName != loadedFileName)
			Load(m_strFileName);

		if (state == MEDIAPLAYER_STATE.PLAYING)
		{
			positionMs += Time.deltaTime * 1000f;
			if (positionMs >= movieDuration)
			{
				positionMs = movieDuration;
				state = MEDIAPLAYER_STATE.END;
			}
		}
	}

	void Load(string fileName)
	{
		loadedFileName = fileName;
		positionMs = 0f;
		state = MEDIAPLAYER_STATE.PLAYING;
		Debug.Log("MediaPlayerCtrl plays " + fileName);
	}

	public void Play()
	{
		if (state == MEDIAPLAYER_STATE.NOT_READY)
			return;
		if (state == MEDIAPLAYER_STATE.END || state == MEDIAPLAYER_STATE.STOPPED)
			positionMs = 0f;
		state = MEDIAPLAYER_STATE.PLAYING;
	}

	public void Pause()
	{
		if (state == MEDIAPLAYER_STATE.PLAYING)
			state = MEDIAPLAYER_STATE.PAUSED;
	}

	public void Stop()
	{
		if (state == MEDIAPLAYER_STATE.NOT_READY)
			return;
		state = MEDIAPLAYER_STATE.STOPPED;
		positionMs = 0f;
	}

	public void SeekTo(int iSeek)
	{
		positionMs = Mathf.Clamp(iSeek, 0, movieDuration);
		if (state == MEDIAPLAYER_STATE.END && positionMs < movieDuration)
			state = MEDIAPLAYER_STATE.PAUSED;
	}

	public int GetSeekPosition()
	{
		return (int)positionMs;
	}

	public int GetDuration()
	{
		return movieDuration;
	}

	public MEDIAPLAYER_STATE Call_GetStatus()
	{
		return state;
	}
}
