/*
 * Finds the BD_Character among its children at Start so resetPose can return it to a random idle
 * animation.
 */
using UnityEngine;

public class BD_AnswerBtn : MonoBehaviour {
    public BD_Character character;
    public Color notReadyColor = Color.white;
    public Color readyColor = Color.green;

    void Start()
    {
        character = GetComponentInChildren<BD_Character>();
    }

    public void resetPose()
    {
        character.doAnimationIdle();
    }

    public void setReady(bool ready)
    {
    }
}
