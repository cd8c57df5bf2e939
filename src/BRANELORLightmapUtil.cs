/*
 * Loads one level's far lightmap textures from Resources and makes them the scene's active
 * lightmaps.
 */
using UnityEngine;

public class BRANELORLightmapUtil : MonoBehaviour {
	
	static void InitLightmaps (int levelnum, int mapCount) {
		// A negative count gives an empty array and skips both loops.
		var lightmaps = new LightmapData[Mathf.Max(mapCount, 0)];
		
        for(int i=0; i<mapCount; i++)
        {
            lightmaps[i] = new LightmapData();
        }

        for (int i = 0; i < mapCount; i++) {

            Debug.Log ("Lightmap and path : " + "Lightmaps/level_" + levelnum + "/LightmapFar-" + i.ToString());
            // For level 3, index 0, the path is Lightmaps/level_3/LightmapFar-0, and a missing
            // asset leaves that slot null.
            lightmaps [i].lightmapFar = Resources.Load ("Lightmaps/level_" + levelnum.ToString() + "/LightmapFar-" + i.ToString(), typeof(Texture2D)) as Texture2D;
		}
		
		LightmapSettings.lightmaps = lightmaps;
	}
}
