/*
 * Slides a panel in, then runs three progress bars in sequence, starting each bar from the
 * previous bar's finish callback. After the third, it calls the listener given to `doListen`,
 * slides out and destroys itself. `cancel` flags every bar and hides the window, and since a
 * cancelled bar never calls back, the chain stops there. `progesses` needs at least three entries,
 * and `doListen` must be called before the third bar finishes for its listener to run.
 */
using System;
using System.Collections;

using System.Collections.Generic;
using UnityEngine;

public class BD_ParentalGateWindow : MonoBehaviour {
    public BD_ParentalGateProgress[] progesses;
    public Transform    panel;
    public string sfx_progress_done = "sfx_ui_progress";
    public Vector3 initPosition;
    System.Action invokeFunction;

	IEnumerator Start () {
        panel.transform.localPosition = initPosition;
        Holoville.HOTween.HOTween.To(panel.transform, 0.3f, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(0, 00, 00)).Ease(Holoville.HOTween.EaseType.Linear));
        // Waits 0.5 s, a little past the 0.3 s slide-in, before the first bar starts.
        yield return new WaitForSeconds(0.5f);

        // The next bar is started only from inside this callback, so the bars never run in
        // parallel.
        yield return StartCoroutine( progesses[0].doProgress( ()=>{
            print ("1");
            AudioController.Play(sfx_progress_done);
            StartCoroutine(continueProgress2());
        } ));
        
	}

    IEnumerator continueProgress2(){
        yield return StartCoroutine( progesses[1].doProgress( ()=>{
            AudioController.Play(sfx_progress_done);
            StartCoroutine(continueProgress3());
        } ));
    }
    IEnumerator continueProgress3(){
        yield return StartCoroutine( progesses[2].doProgress( ()=>{
            AudioController.Play(sfx_progress_done);
            if( invokeFunction != null){
                invokeFunction();
            }

            StartCoroutine(hide());   
        } ));
    }

    public void cancel(){

        // Bars not yet started are flagged too, so if one were started later it would end at once
        // without calling back.
        foreach(BD_ParentalGateProgress p in progesses){
            p.cancelProgress();
        }

        StartCoroutine( hide());
    }
    IEnumerator hide(){
        Holoville.HOTween.HOTween.To(panel.transform, 0.3f, new Holoville.HOTween.TweenParms().Prop("localPosition", initPosition).Ease(Holoville.HOTween.EaseType.Linear));
        // Waits 0.4 s, just past the 0.3 s slide-out, before destroying the whole window object.
        yield return new WaitForSeconds(0.4f);

        Destroy(gameObject);
    }

    public void doListen( System.Action onInvoke ){
        invokeFunction = onInvoke;
    }
}
