/*
 * Drives the character's animators (idle state and eye blink) and relays inventory changes to prop
 * toggles below it.
 */
using UnityEngine;

public class BD_CharacterAnchor : MonoBehaviour
{

    public string idleState;
    public string eyeBlink;
    public Animator[] charAnimators;

    void OnEnable()
    {
        BD_CharacterPropsManager.OnInventoryUpdated += BD_CharacterPropsManager_OnInventoryUpdated;
    }

    void OnDisable()
    {
        BD_CharacterPropsManager.OnInventoryUpdated -= BD_CharacterPropsManager_OnInventoryUpdated;
    }

    /// <summary>
    /// Broadcasts "toggleProp" to this object and every descendant, so each BD_ActivePropParent
    /// re-evaluates. DontRequireReceiver avoids errors on objects without that method.
    /// </summary>
    void BD_CharacterPropsManager_OnInventoryUpdated()
    {
        print("BD_CharacterPropsManager_OnInventoryUpdated");
        BroadcastMessage("toggleProp", SendMessageOptions.DontRequireReceiver);
    }



    public void doIdle()
    {
        foreach (Animator animator in charAnimators)
        {
            // A zero-length cross-fade on layer 0 switches to the idle state immediately.
            animator.CrossFade(idleState, 0, 0);
        }
    }

    public void doBlink()
    {
        // An empty eyeBlink turns blinking off.
        if (!eyeBlink.Equals(string.Empty))
        {
            foreach (Animator animator in charAnimators)
            {
                // If layer 2 is already in the blink state, the blink is not restarted. Otherwise
                // the blink is started at normalized time 0 on that layer.
                if (!animator.GetCurrentAnimatorStateInfo(2).IsName(eyeBlink))
                {
                    print("play:" + eyeBlink);
                    animator.CrossFade(eyeBlink, 0, 2, 0);
                }
                else {
                    print("skip:" + eyeBlink);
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
