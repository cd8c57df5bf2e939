/*
 * Lets the user drag a prop that is seen through a render texture: a touch on the prop selects it
 * and grows it, each drag moves it, and a touch or mouse release shrinks it back and drops the
 * selection. A screen point is mapped by casting a ray from the GUI camera onto the detector
 * object, reading the hit's texture coordinate as a viewport point of the render camera and
 * turning that into a world point. The touch and drag handlers share the selected prop and the
 * touch-to-prop offset, so drags do nothing until a touch has selected a prop.
 */
using UnityEngine;

public class BD_PropDragEditor : MonoBehaviour {

	private BD_ControlInputRenderTexture controlInputRenderTexture;
	public BD_SequencerActivator currentSelectedProp;
	/// <summary>
	/// Set on touch as the prop's position minus the touched world point; drags add back only its x
	/// and y.
	/// </summary>
	public Vector3 offsetObjectToTouchPos;

	private void OnEnable() {
		BD_ControlInputRenderTexture.OnPropTouched += HandleOnPropTouched;

		Gesture.onDraggingE += HandleonDraggingE;
		Gesture.onTouchUpE += HandleonTouchUpE;
		Gesture.onMouse1UpE += HandleonMouse1UpE;
	}



	// Use this for initialization
	void Start () {
		controlInputRenderTexture = GetComponent<BD_ControlInputRenderTexture>();
	}

	void HandleonMouse1UpE (Vector2 pos)
	{
		releaseSelection();
	}

	void HandleonTouchUpE (Vector2 pos)
	{
		releaseSelection();
	}

	/// <summary>
	/// Tweens the scale back to one over half a second before clearing the selection; with nothing
	/// selected it does nothing.
	/// </summary>
	private void releaseSelection(){
		if(currentSelectedProp != null){
			Holoville.HOTween.HOTween.To(currentSelectedProp.transform,0.5f, 
			                                             new Holoville.HOTween.TweenParms()
			                                             .Prop("localScale", Vector3.one)
			                                             .Ease(Holoville.HOTween.EaseType.EaseOutBack));
			currentSelectedProp = null;
		}
	}

	void HandleonDraggingE (DragInfo dragInfo)
	{
		if(currentSelectedProp != null){
			RaycastHit hit;
			Ray ray = controlInputRenderTexture.GUICamera.ScreenPointToRay(dragInfo.pos); 
			// Only colliders on the GUI layer within 100 units count; the mask is a single bit
			// shifted to that layer's index.
			if (Physics.Raycast(ray, out hit, 100, (1 << LayerMask.NameToLayer("GUI")) )) {
				if(hit.collider.gameObject == controlInputRenderTexture.characterRenderTextureCoorDectector.gameObject){
					print("hit textCoord:" + hit.textureCoord);
					Vector3 wPos = controlInputRenderTexture.renderCamera.ViewportToWorldPoint( hit.textureCoord);
					// Keeps the prop's own z. Example: an offset of (0.5, 0.5) and a drag that
					// maps to world (3, 2) put a prop at z 5 at (3.5, 2.5, 5).
					currentSelectedProp.transform.position = new Vector3(wPos.x, wPos.y, currentSelectedProp.transform.position.z)+
						new Vector3(offsetObjectToTouchPos.x, offsetObjectToTouchPos.y, 0);
				}
			}
		}
	}

	private void OnDisable() {
		BD_ControlInputRenderTexture.OnPropTouched -= HandleOnPropTouched;
		
		Gesture.onDraggingE -= HandleonDraggingE;
		Gesture.onTouchUpE -= HandleonTouchUpE;
		Gesture.onMouse1UpE -= HandleonMouse1UpE;
	}

	// this event is fired when the prop mesh has been touched.
	void HandleOnPropTouched (BD_SequencerActivator obj, Vector2 pos)
	{
		BRANELORSysUtil.playSafe("sfx_ui_click");
		currentSelectedProp = obj;
		Holoville.HOTween.HOTween.To(currentSelectedProp.transform,0.5f, 
		                             new Holoville.HOTween.TweenParms()
		                             .Prop("localScale", Vector3.one*1.2f)
		                             .Ease(Holoville.HOTween.EaseType.EaseOutBack));

		RaycastHit hit;
		Ray ray = controlInputRenderTexture.GUICamera.ScreenPointToRay(pos); 
		if (Physics.Raycast(ray, out hit, 100, (1 << LayerMask.NameToLayer("GUI")) )) {
			if(hit.collider.gameObject == controlInputRenderTexture.characterRenderTextureCoorDectector.gameObject){
				print("hit textCoord:" + hit.textureCoord);
				Vector3 wPos = controlInputRenderTexture.renderCamera.ViewportToWorldPoint( hit.textureCoord);
				Vector3 propPos =  currentSelectedProp.transform.position;
				// If the ray misses the detector, the offset from the previous touch stays in use.
				offsetObjectToTouchPos = propPos - wPos;
			}
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
