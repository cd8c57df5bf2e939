/*
 * Turns touch-down and mouse-down events into mole hits. A press is ignored if a ray from the GUI
 * camera strikes the GUI layer within 20 units. Otherwise a ray from the game camera is cast
 * against the Default layer up to 100 units. A collider tagged TAG_BD_MOLE then raises OnMoleHit
 * with the hole found among its parents.
 */
using UnityEngine;

public class BD_RenderTextureControlInput : MonoBehaviour {
	public Camera gameMainCamera;
	public Camera GUICamera;
	public PoolableObject fxControlPoint;
	public static event System.Action<BD_WA_Hole> OnMoleHit;

	void OnEnable(){
		Gesture.onTouchDownE += HandleonTouchDownE;
		Gesture.onMouse1DownE += HandleonTouchDownE;
	}

	void OnDisable(){
		Gesture.onTouchDownE -= HandleonTouchDownE;
		Gesture.onMouse1DownE -= HandleonTouchDownE;
	}

	bool isGUIHit(Vector2 pos){
		Ray ray = GUICamera.ScreenPointToRay(pos);
		int layer = 1<<LayerMask.NameToLayer("GUI");
		if(Physics.Raycast(ray, 20, layer)){
			print("GUI hit");
			return true;
		}
		return false;
	}

	void HandleonTouchDownE (Vector2 pos)
	{
		if(isGUIHit(pos)) return;

		RaycastHit hit;
		
		Ray ray = gameMainCamera.ScreenPointToRay(pos);
		int layer = 1<<LayerMask.NameToLayer("Default");
		if (Physics.Raycast(ray, out hit, 100, layer))
		{
			print(hit.collider.gameObject.name);
			if(hit.collider.gameObject.tag.Equals("TAG_BD_MOLE")){
				if(OnMoleHit != null){
					OnMoleHit.Invoke(hit.collider.gameObject.GetComponentInParent<BD_WA_Hole>());
				}
			}
		}
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
