/*
 * A placed sticker. setSticker sets its image, refits its collider to that image and draws it
 * above the other stickers. setSelected tints a selected sticker green and half transparent and
 * plays a short grow-and-snap pulse.
 */
using UnityEngine;
using Holoville.HOTween;
using KGFUtils;

public class BD_Sticker : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setSticker( string n){
		GetComponent<UISprite>().spriteName=n;
		NGUITools.UpdateWidgetCollider(gameObject);
		
		// The count includes this sticker, because it sits under the same parent. With three
		// stickers there, depth becomes 4, so the newest sticker draws above the earlier ones.
		int numItem = transform.parent.GetComponentsInChildren<BD_Sticker>().Length;
		GetComponent<UIWidget>().depth=numItem + 1;
	}
	public void setSelected(bool b){
		//set selection
		Vector3 originalScale = transform.localScale;
		GetComponent<UISprite>().color = b?Color.green:Color.white;
		GetComponent<UISprite>().alpha = b?.5f:1f;
		
		if(b){
			Sequence seq = new Sequence(new SequenceParms());
			// Grows to 1.3 times the starting scale over 0.25 s, then returns to that scale in
			// zero time.
			seq.Append(HOTween.To (transform,.25f,new TweenParms().Prop("localScale",originalScale*1.3f).Ease(EaseType.EaseOutElastic)));
			seq.Append(HOTween.To (transform,0f,new TweenParms().Prop("localScale",originalScale*1f).Ease(EaseType.EaseOutElastic)));
			seq.Play ();
		}
	}
}
