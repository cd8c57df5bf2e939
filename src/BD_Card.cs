/*
 * A flippable card with back and front children; it is reset to its back face or flipped by an
 * animator trigger.
 */
using UnityEngine;

public class BD_Card : MonoBehaviour {

    public Transform back;
    public Transform front;

    public int stage_level;

    void Awake()
    {
        // Finds direct children only; if a name is missing, the field is null and the methods
        // below throw.
        back = transform.Find("back card");
        front = transform.Find("front card");
    }

    public void doBackSide()
    {
        // The animator is disabled first so it cannot override the active flags set next.
        GetComponent<Animator>().enabled = false;
        back.gameObject.SetActive(true);
        front.gameObject.SetActive(false);
    }

    public void doFlip()
    {
        // Re-enabled before the trigger, since a disabled animator would not react to it.
        GetComponent<Animator>().enabled = true;
        GetComponent<Animator>().SetTrigger("flip");
    }
}
