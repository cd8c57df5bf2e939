/*
 * Moves the camera toward the current commander, offset ahead along its motion. When there is no
 * commander, it follows the average position of the allies instead. The camera is never allowed
 * below its highest reached height minus a set distance. Handlers on game, commander and pinch
 * events choose the commander to follow, place the camera when a level loads, zoom, and enable a
 * grayscale effect on mission failure. Following starts only after the level-load handler sets the
 * ready flag. The visible world bounds are refreshed every second and feed the public visibility
 * and generation checks.
 */
using UnityEngine;

public class OS_GameCameraController : MonoBehaviour {
	public OS_Mover commander;
	public float lookAheadDistance;
	Vector3 targetPosition;
	float lastMagnitude = -1f;
	public float followSpeed;
	public float allowedGoBackDistance;
	public Camera gameMainCamera;
	public float horizontalMoveFactor;
	BRANELOR_Shakable shakable;
	public Vector3 bLeft{ get; set;}
	public Vector3 tRight{ get; set;}
	public static OS_GameCameraController instance;
	public float minimumY;
	public float genAheadDistance;
	public GrayscaleEffect commanderDeadEffect;
	bool cameraReady;
	void OnEnable(){
		Debug.Log ("OnEnable");
		OS_Commander.OnCommanderCreated += onCommandCreated;
		OS_GameController.OnMissionFailed += onMissionFailed;
		OS_GameController.OnNewCommanderElected += HandleOnNewCommanderElected;
		OS_GameController.OnLoadLevelFinished += HandleOnLoadLevelFinished;
		Gesture.onPinchE += HandleonPinchE;

	}
	void OnDisable(){
		OS_Commander.OnCommanderCreated -= onCommandCreated;
		OS_GameController.OnMissionFailed -= onMissionFailed;
		OS_GameController.OnNewCommanderElected -= HandleOnNewCommanderElected;
		OS_GameController.OnLoadLevelFinished -= HandleOnLoadLevelFinished;
		Gesture.onPinchE -= HandleonPinchE;
	}

	void HandleonPinchE (PinchInfo PI)
	{
		print ("PI:" + PI.magnitude);
		// Zoom changes only when the previous and current pinch readings have the same sign and
		// the current one is larger than 3 in size. Each such event moves the orthographic size by
		// 0.3 within 4 to 6.5, so 6.4 becomes 6.5.
		if (lastMagnitude > 0 && PI.magnitude > 3f) {
			gameMainCamera.orthographicSize = Mathf.Clamp (gameMainCamera.orthographicSize + 0.3f, 4, 6.5f);
		} else if (lastMagnitude < 0 && PI.magnitude < -3f) {

			//move in
			gameMainCamera.orthographicSize = Mathf.Clamp (gameMainCamera.orthographicSize - 0.3f, 4, 6.5f);
		}
		lastMagnitude = PI.magnitude;
	}

	void onCommandCreated (OS_Commander new_commander){
		commander = new_commander;
	}
	void HandleOnNewCommanderElected (OS_Commander new_commander){
		commander = new_commander;
	}
	void Awake ()
	{
		instance = this;
	}

	void HandleOnLoadLevelFinished ()
	{
		transform.position = OS_SpawnLocations.instance.commanderSpawnLocation.position;
		cameraReady = true;
	}

	void Start(){
		shakable = GetComponentInChildren<BRANELOR_Shakable> ();
		commanderDeadEffect.enabled = false;
		minimumY = transform.position.y;
		updateWorldVisibleBounds ();
		if (OS_GameController.instance.isVSMode || OS_GameUtil.isSurvival ()) {
			allowedGoBackDistance = 100f;
		}
		
		
		InvokeRepeating ("updateWorldVisibleBounds", 1f, 1f);
	}
	void onMissionFailed(){
		commanderDeadEffect.enabled = true;
	}

	void LateUpdate(){
		if (!cameraReady) {
			return;
		}
		if (commander != null) {
			if (commander.navAgent == null) {
				// When the commander is nearly still, targetPosition keeps its last look-ahead
				// point instead of returning to the commander.
				if (commander.Velocity.sqrMagnitude > 0.1f) {
					targetPosition = commander.transform.position + commander.Velocity.normalized * lookAheadDistance;
				}
			} else {
			
				if (commander.navAgent.currentSpeed > 0.1f) {
					targetPosition = commander.transform.position + (Vector3)(commander.navAgent.movingDirection * lookAheadDistance);
				}
			}
		} else {
			
			
			if (OS_GameController.instance.alliesContainer.childCount > 0) {
				alliedCenter = getAlliedCenter ();
				// Y is floored at 0 and Z is forced to 0.
				targetPosition = new Vector3 (alliedCenter.x, Mathf.Max (0f, alliedCenter.y), 0f);
			}
		}

		if (OS_GameUtil.isRun ()) {

			// In run mode the target climbs 1.5 units per second. The climb accumulates across
			// frames whenever the branches above leave the target unchanged.
			targetPosition += new Vector3(0f, Time.deltaTime*1.5f, 0f);
		}

		// The factor deltaTime times followSpeed eases the camera toward the target; a factor of 1
		// or more snaps it there.
		transform.position = Vector3.Lerp (transform.position, targetPosition, Time.deltaTime * followSpeed);
		// The floor only rises. For example, a camera at y 20 with a distance of 5 sets the floor
		// to 15. VS and survival modes set the distance to 100.
		minimumY = Mathf.Max (transform.position.y - allowedGoBackDistance, minimumY);
		if (transform.position.y < minimumY) {
			transform.position = new Vector3 (transform.position.x, minimumY, transform.position.z);
		}
	}
	Vector3 alliedCenter;
	Vector3 getAlliedCenter(){
		Vector3 center = Vector3.zero;
		if (OS_GameController.instance.alliesContainer.childCount > 0) {
			foreach (Transform t in OS_GameController.instance.alliesContainer) {
				center+=t.position;
			}
			center/=OS_GameController.instance.alliesContainer.childCount;
		}
		return center;
	}

	void updateWorldVisibleBounds(){
		bLeft = gameMainCamera.ViewportToWorldPoint(new Vector3(0f, 0f, gameMainCamera.nearClipPlane));
		tRight = gameMainCamera.ViewportToWorldPoint(new Vector3(1f, 1f, gameMainCamera.nearClipPlane));
	}
	public bool isVisible(Vector3 pos){
		return !( pos.y< bLeft.y);
	}
	public bool isOutOfCamera(Transform t){
		// Objects count as out of camera only once they are more than allowedGoBackDistance below
		// the bottom edge.
		return t.position.y < bLeft.y - instance.allowedGoBackDistance;
	}
	public bool shoudGen(Vector3 pos){
		// This is also true for any point at or below the top edge.
		return pos.y - tRight.y < genAheadDistance;
	}
	public void shake(){
		shakable.shakeCamera (0.2f, Vector3.one*0.1f);
	}
}
