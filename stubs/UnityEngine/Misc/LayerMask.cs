// Stand-in for Unity's LayerMask: layer numbers by name (Unity's built-in layers, then the game's own from 8).
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int>
		{
			{ "Default", 0 },
			{ "TransparentFX", 1 },
			{ "Ignore Raycast", 2 },
			{ "Water", 4 },
			{ "UI", 5 },
			{ "GUI", 8 },
			{ "CHARACTERS", 9 },
			{ "WALL", 10 },
			{ "ENEMY_FORCES", 11 },
			{ "PROP_BREAKABLE", 12 },
			{ "ALLIED_FORCES", 13 },
			{ "ALLIED_BULLETS", 14 },
			{ "ENEMY_BULLETS", 15 },
		};

		public static int NameToLayer(string layerName)
		{
			int layer;
			return layerName != null && layers.TryGetValue(layerName, out layer) ? layer : -1;
		}
	}
}
