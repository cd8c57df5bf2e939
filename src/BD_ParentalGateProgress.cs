/*
 * Runs as a coroutine that fills a sprite bar over `duration` seconds. If it finishes, it pops in
 * the seconds label and calls back; if cancelled, it clears the bar. `cancelProgress` only sets a
 * flag that the loop checks each frame, and nothing here resets it, so any later run on a
 * cancelled bar ends at once.
 */
using System;
using System.Collections;

using System.Collections.Generic;
using UnityEngine;

public class BD_ParentalGateProgress : MonoBehaviour {
    public UISprite foreGround;
    public UILabel lblSec;
    public float duration;
    bool cancelled = false;
    float elapsed;

	// Use this for initialization
	void Start () {
        lblSec.alpha = 0;
	}
	
    public void cancelProgress(){
        cancelled = true;
    }
    
    public IEnumerator doProgress( System.Action onFinish ){
        elapsed = 0;
        
        while(elapsed < duration && ! cancelled ){
            elapsed += Time.deltaTime;
            foreGround.fillAmount = elapsed / duration;
            yield return null;
        }

        if(cancelled){
            foreGround.fillAmount = 0;
        }else{
            lblSec.alpha = 1;
            // This is a From tween: the label starts at scale 1.5 and shrinks back to its set
            // scale over 0.2 s.
            Holoville.HOTween.HOTween.From(lblSec.transform, 0.2f, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3( 1.5f, 1.5f,1.5f)).Ease(Holoville.HOTween.EaseType.Linear));
            foreGround.fillAmount = 1;
            onFinish();
        }
        
        
    }

}
