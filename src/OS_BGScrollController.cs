using UnityEngine;

public class OS_BGScrollController : MonoBehaviour {

	public OS_GameCameraController camera;

	public Transform	bg0;
	public Transform	bg1;

	public bool scroll;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if( !scroll ) return;
		
		// once the camera passes the second background, shift forward
		if( camera.transform.position.y > bg1.transform.position.y ){
			transform.Translate( bg1.transform.position - bg0.transform.position );
		}
	}
}
