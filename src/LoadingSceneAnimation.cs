using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using KKUnityExtension;

/// <summary>
/// Moves the object between its scene-placed position and the position of the `pos` marker. Start
/// snaps it to the marker. `cutIn` returns it to its placed position with spring easing, and
/// `cutOut` hides `textContainer` and sends it back to the marker. Each move waits a random 0 to
/// 0.3 s, then lasts a random 0.2 s to `durationMax`, in unscaled time.
/// </summary>
public class LoadingSceneAnimation : MonoBehaviour {

	public enum DIR{
		up,
		down,
	}
	public Vector3 originalPosition;
	public Vector3 startPosition;
	
	public DIR direction;
	public float kMoveOffset;
	public float durationMax;
	public float duration;
	
	public GameObject pos;
	
	public Transform textContainer;
	
	// Use this for initialization
	void Start () {
		
		
		// Both positions are world positions and are captured before the snap. If `cutIn` runs
		// before Start, `originalPosition` still holds its serialized value.
		originalPosition = transform.position;
		startPosition = pos.transform.position;
		transform.position = startPosition;
		
	}
	
	public void cutIn(){
		StartCoroutine( coCutIn());
	}
	
	public void cutOut(){ 
		StartCoroutine( coCutOut());		
	}
	
	IEnumerator coCutIn(){
		yield return new WaitForSeconds( Random.Range( 0, 0.3f ));
		// The random delay and duration stagger several of these objects so they do not move in
		// step.
		duration   = Random.Range( 0.2f, durationMax );
		iTween.MoveTo( gameObject , 
					  iTween.Hash ("position", originalPosition,
		/*SW:*/		 "time", duration,
		/*SE:*/		 "easetype", iTween.EaseType.spring, "ignoretimescale", true ));		
		
		
	}
	IEnumerator coCutOut(){
		
		// The text is hidden at once, before the random delay.
		textContainer.gameObject.SetActive( false );
		yield return new WaitForSeconds( Random.Range( 0, 0.3f ));
		
		duration   = Random.Range( 0.2f, durationMax );
		iTween.MoveTo( gameObject , 
		              
					  iTween.Hash ("position", startPosition,
		/*SW:*/		 "time", duration, "ignoretimescale", true));		
		
	}
	
	
	
	
}
