// Stand-in for Unity's UnityException: the engine's exception type.
using System;

namespace UnityEngine
{
	public class UnityException : Exception
	{
		public UnityException(string message)
			: base(message)
		{
		}
	}
}
