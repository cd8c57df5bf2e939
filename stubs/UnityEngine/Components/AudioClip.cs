// Stand-in for Unity's AudioClip: a named clip of a given length; holds no samples.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		int sampleCount;
		int sampleRate;

		AudioClip()
		{
		}

		public float length
		{
			get { return sampleRate > 0 ? (float)sampleCount / sampleRate : 0f; }
		}

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.sampleCount = lengthSamples;
			clip.sampleRate = frequency;
			return clip;
		}
	}
}
