/*
 * Map chunk for the endless run. On its first frame it builds the current PolyNav2D map, then
 * switches on the commander's nav restriction once the commander climbs past the chunk's base. Its
 * editor gizmos outline the chunk and the quarter-length band below it, where the run controller
 * already counts this chunk as current.
 */
using UnityEngine;

public class OS_Run_Chunk : MonoBehaviour {
	private bool isMapGenerated = false;
	public float chunkLength = 60;
	private bool navAgentRestrictTriggered = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Relies on PolyNav2D.current being set by the first frame; the run controller clears the
		// previous one before creating a chunk.
		if(!isMapGenerated) {
			isMapGenerated = true;
			PolyNav2D.current.GenerateMap();
		}else{
			// The flag makes the restriction switch on only once per chunk.
			if(OS_ForcesController.instance.commander!=null && !navAgentRestrictTriggered) {
				if(OS_ForcesController.instance.commander.transform.position.y>transform.position.y) {
					navAgentRestrictTriggered = true;
					OS_ForcesController.instance.commander.navAgent.shouldRestrict = true;
				}
			}
		}
	}

	public void OnDrawGizmos() {
		Gizmos.color = new Color(1, 0, 0, 1);
		//chunck range
		Gizmos.DrawLine(new Vector3(-chunkLength/2, transform.position.y, 0), new Vector3(chunkLength/2, transform.position.y, 0));
		Gizmos.DrawLine(new Vector3(-chunkLength/2, transform.position.y+chunkLength, 0), new Vector3(chunkLength/2, transform.position.y+chunkLength, 0));

		Gizmos.DrawLine(new Vector3(-chunkLength/2, transform.position.y, 0), new Vector3(-chunkLength/2, transform.position.y+chunkLength, 0));
		Gizmos.DrawLine(new Vector3(chunkLength/2, transform.position.y, 0), new Vector3(chunkLength/2, transform.position.y+chunkLength, 0));

		//chunck change update range
		Gizmos.color = new Color(1, 0, 0, 0.3f);
		// This faint line sits three quarters up, where the next chunk's index begins.
		Gizmos.DrawLine(new Vector3(-chunkLength/2, transform.position.y+chunkLength*0.75f, 0), new Vector3(chunkLength/2, transform.position.y+chunkLength*0.75f, 0));
		
		Gizmos.color = new Color(1, 0, 0, 0.3f);
		Gizmos.DrawLine(new Vector3(-chunkLength/2, transform.position.y, 0), new Vector3(chunkLength/2, transform.position.y, 0));
		Gizmos.DrawLine(new Vector3(-chunkLength/2, transform.position.y-chunkLength*0.25f, 0), new Vector3(chunkLength/2, transform.position.y-chunkLength*0.25f, 0));
		
		Gizmos.DrawLine(new Vector3(-chunkLength/2, transform.position.y, 0), new Vector3(-chunkLength/2, transform.position.y-chunkLength*0.25f, 0));
		Gizmos.DrawLine(new Vector3(chunkLength/2, transform.position.y, 0), new Vector3(chunkLength/2, transform.position.y-chunkLength*0.25f, 0));
		

		
		// Marks x = -10 and x = 10 along the chunk's full height.
		Gizmos.DrawLine(new Vector3(-10, transform.position.y, 0), new Vector3(-10, transform.position.y+chunkLength, 0));
		Gizmos.DrawLine(new Vector3( 10, transform.position.y, 0), new Vector3( 10, transform.position.y+chunkLength, 0));
	}
}
