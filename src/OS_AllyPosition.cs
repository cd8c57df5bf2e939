/*
 * About once a second, while a commander exists, any OS_LifeMover child farther than 10 units from
 * the commander (squared distance over 100) is moved back. In run mode it is placed at the
 * commander's x plus or minus 0.5, on the camera's bLeft.y line. Otherwise it goes to the allied
 * spawn location the level waypoint gives for the commander's position.
 */
using UnityEngine;

public class OS_AllyPosition : MonoBehaviour {

	float elapsed = 0;

	// Update is called once per frame
	void Update () {
		if(OS_ForcesController.instance.commander!=null){
			elapsed += Time.deltaTime;
			
			if( elapsed > 1 ){
				elapsed = 0;
				
				foreach( OS_LifeMover it in GetComponentsInChildren<OS_LifeMover>() ){
					if( it != OS_ForcesController.instance.commander ){
						if( Vector3.SqrMagnitude( it.transform.position - OS_ForcesController.instance.commander.transform.position) > 100 ){
							
							if( OS_GameUtil.isRun() ){
								float x = OS_ForcesController.instance.commander.transform.position.x + UnityEngine.Random.Range( -0.5f , 0.5f);
								float y = OS_GameCameraController.instance.bLeft.y;
								it.transform.position = new Vector3( x,y,0);
							}else{
								it.transform.position = OS_Level.instance.aiCommanderWayPoint.getAlliedSpawnLocation( OS_ForcesController.instance.commander.transform.position );
							}
						}
					}
				}
			}
		}
	}
}
