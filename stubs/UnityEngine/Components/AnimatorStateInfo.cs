// Stand-in for Unity's AnimatorStateInfo: the name of the state an animator layer last played.
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		readonly string state;

		internal AnimatorStateInfo(string stateName)
		{
			state = stateName;
		}

		public int nameHash
		{
			get { return state == null ? 0 : Animator.StringToHash(state); }
		}

		// The state's name, or its full name with the layer in front.
		public bool IsName(string name)
		{
			if (state == null || name == null)
				return false;
			return name == state || name.EndsWith("." + state);
		}
	}
}
