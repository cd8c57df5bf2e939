// Stand-in for ClockStone's AudioController: keeps which sounds and which music play and the category volumes; makes no sound.
using System.Collections.Generic;
using UnityEngine;

public class AudioController : MonoBehaviour
{
	static readonly Dictionary<string, float> categoryVolumes = new Dictionary<string, float>();
	static readonly List<AudioObject> playing = new List<AudioObject>();
	static AudioObject music;

	// Every audio ID played, in order.
	public static readonly List<string> history = new List<string>();

	public static AudioObject Play(string audioID)
	{
		return Play(audioID, 1f, 0f, 0f);
	}

	public static AudioObject Play(string audioID, float volume)
	{
		return Play(audioID, volume, 0f, 0f);
	}

	// A sound plays until it is stopped or played again.
	public static AudioObject Play(string audioID, float volume, float delay, float startTime)
	{
		// delay and startTime are ignored; ClockStone waits delay seconds before playing.
		playing.RemoveAll(a => a.audioID == audioID);
		AudioObject audio = new AudioObject(audioID, volume);
		playing.Add(audio);
		history.Add(audioID);
		return audio;
	}

	public static AudioObject PlayMusic(string audioID)
	{
		StopMusic();
		music = new AudioObject(audioID, 1f);
		history.Add(audioID);
		return music;
	}

	public static void StopMusic()
	{
		music = null;
	}

	public static void StopMusic(float fadeOut)
	{
		// fadeOut is ignored: the music stops at once, where ClockStone fades it out over that
		// time.
		StopMusic();
	}

	public static AudioObject GetCurrentMusic()
	{
		return music;
	}

	public static bool Stop(string audioID)
	{
		bool found = playing.RemoveAll(a => a.audioID == audioID) > 0;
		if (music != null && music.audioID == audioID)
		{
			music = null;
			found = true;
		}
		return found;
	}

	public static bool IsPlaying(string audioID)
	{
		return (music != null && music.audioID == audioID) || playing.Exists(a => a.audioID == audioID);
	}

	public static void SetCategoryVolume(string name, float volume)
	{
		categoryVolumes[name] = volume;
	}

	public static float GetCategoryVolume(string name)
	{
		float volume;
		return categoryVolumes.TryGetValue(name, out volume) ? volume : 1f;
	}
}
