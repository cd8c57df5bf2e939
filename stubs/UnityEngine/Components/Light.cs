// Stand-in for Unity's Light: an enabled state only; lights nothing.
namespace UnityEngine
{
	public sealed class Light : Behaviour
	{
	}
}
