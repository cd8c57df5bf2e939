// Stand-in for Unity's legacy Animation: whether it plays, held; animates nothing.
namespace UnityEngine
{
	public sealed class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }

		public bool Play()
		{
			isPlaying = true;
			return true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}
}
