// Stand-in for the engine's wait on a CustomYieldInstruction: the coroutine runner waits while keepWaiting is true.
namespace UnityEngine
{
	public interface IWaitable
	{
		bool keepWaiting { get; }
	}
}
