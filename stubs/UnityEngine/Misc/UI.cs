// Stand-in for the namespace of Unity's UI system, which the game imports and uses no type of.
namespace UnityEngine.UI
{
	internal static class NamespaceMarker
	{
	}
}
