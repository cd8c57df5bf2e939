/*
 * Slides each text in from the right with a staggered ease-out, holds for duration, slides it left
 * and then destroys the enclosing panel. The whole object drifts left slowly every frame.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class TypeTextEffect : MonoBehaviour {
	public GameObject[] texts; 
	public float offset;
	public float duration;
	// Use this for initialization
	void Start () {
		StartCoroutine(doAni());
	}

	public void setText(string n){

	}

	IEnumerator doAni(){
		for (int i = 0; i < texts.Length; i++){
			// Staggers starts by 0.08s each, so the third text (i = 2) begins at 0.16s.
			float delay = i * 0.08f;
			Vector3 sPos = texts[i].transform.localPosition + Vector3.right * offset;
			
			// From tweens toward the current position starting offset to the right, so every text
			// ends where it was laid out.
			HOTween.From(texts[i].transform, 0.35f, new TweenParms()
			             .Prop("localPosition", sPos)
			             .Ease(EaseType.EaseOutQuad)
			             .Delay(delay)
			             );
		}

		yield return new WaitForSeconds(duration);

		for (int i = 0; i < texts.Length; i++){
			float delay = i * 0.04f;
			Vector3 toPos = texts[i].transform.localPosition + Vector3.right * -offset;
			HOTween.To(texts[i].transform, 0.15f, new TweenParms()
			             .Prop("localPosition", toPos)
			             .Ease(EaseType.EaseInQuad)
			             .Delay(delay)
			             );
		}

		// Waits long enough for the last exit tween (delay i * 0.04 plus 0.15s) before removing
		// the panel.
		yield return new WaitForSeconds(1.5f);

		Destroy(NGUITools.FindInParents<UIMCS_Panel>(gameObject).gameObject);
	}

	// Update is called once per frame
	void Update () {
		// Moves 0.1 units per second to the left in local space.
		transform.Translate(Vector3.right * 1 * Time.deltaTime * -0.1f, Space.Self);
	}

}
