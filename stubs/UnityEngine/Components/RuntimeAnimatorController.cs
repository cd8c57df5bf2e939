// Stand-in for Unity's RuntimeAnimatorController: the clips of an animator's states, the first being
// the default state's, which the animator plays when it comes on.
namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
		AnimationClip[] clips;

		public RuntimeAnimatorController(params AnimationClip[] clips)
		{
			this.clips = clips;
		}

		public AnimationClip[] animationClips
		{
			get { return clips; }
		}
	}
}
