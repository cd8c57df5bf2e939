// Stand-in for Unity's AnimationEvent: the function a clip calls on its object when it plays past the time.
namespace UnityEngine
{
	public sealed class AnimationEvent
	{
		public float time { get; set; }

		public string functionName { get; set; }
	}
}
