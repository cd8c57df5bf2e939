/*
 * While enabled, plays the sequencer of any prop touched through BD_ControlInputRenderTexture.
 * Subscribing in OnEnable and unsubscribing in OnDisable keeps disabled instances off the static
 * event.
 */
using UnityEngine;

public class BDSequencePlay : MonoBehaviour {

    void OnEnable()
    {
        BD_ControlInputRenderTexture.OnPropTouched += HandleOnPropTouched;
    }

    void OnDisable()
    {
        BD_ControlInputRenderTexture.OnPropTouched -= HandleOnPropTouched;
    }
    void HandleOnPropTouched (BD_SequencerActivator obj, Vector2 pos)
    {
        obj.doPlay();
    }
}
