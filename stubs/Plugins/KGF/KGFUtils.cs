// Stand-in for KGF's KGFUtils namespace: the game imports it and uses none of its types.
namespace KGFUtils
{
	static class NamespaceMarker
	{
	}
}
