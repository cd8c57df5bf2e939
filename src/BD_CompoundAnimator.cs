using UnityEngine;

public class BD_CompoundAnimator : MonoBehaviour
{
    public Animator targetAnimator;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Plays the talk state on the character that sits on targetAnimator.
    /// </summary>
    public void setTrigger_talk()
    {
        targetAnimator.GetComponent<BD_Character>().doAnimationState("Take_start_010");
    }
}
