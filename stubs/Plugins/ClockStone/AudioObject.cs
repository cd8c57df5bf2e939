// Stand-in for ClockStone's AudioObject: one sound or music that AudioController plays.
public class AudioObject
{
	public readonly string audioID;
	public readonly float volume;

	public AudioObject(string audioID, float volume)
	{
		this.audioID = audioID;
		this.volume = volume;
	}

	public override string ToString()
	{
		return audioID + " (AudioObject)";
	}
}
