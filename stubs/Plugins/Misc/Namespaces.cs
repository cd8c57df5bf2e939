// Stand-in for namespaces the game imports and uses no type of: SimpleJSON, SimpleJson (JSON parsers), com.ootii.Cameras (camera rig), Cutscene (cutscene tool).
namespace SimpleJSON
{
	static class NamespaceMarker
	{
	}
}

namespace SimpleJson
{
	static class NamespaceMarker
	{
	}
}

namespace com.ootii.Cameras
{
	static class NamespaceMarker
	{
	}
}

namespace Cutscene
{
	static class NamespaceMarker
	{
	}
}
