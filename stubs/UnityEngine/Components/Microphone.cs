// Stand-in for Unity's Microphone: one fake device; recording is held as state and gives an empty clip.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Microphone
	{
		const string Device = "Microphone";
		static readonly HashSet<string> recording = new HashSet<string>();

		public static string[] devices
		{
			get { return new string[] { Device }; }
		}

		static string Name(string deviceName)
		{
			return string.IsNullOrEmpty(deviceName) ? Device : deviceName;
		}

		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
		{
			recording.Add(Name(deviceName));
			return AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
		}

		public static void End(string deviceName)
		{
			recording.Remove(Name(deviceName));
		}

		public static bool IsRecording(string deviceName)
		{
			return recording.Contains(Name(deviceName));
		}
	}
}
