// Stand-in for Prime31's P31RestKit namespace: the game imports it and uses none of its types.
namespace P31RestKit
{
	static class NamespaceMarker
	{
	}
}
