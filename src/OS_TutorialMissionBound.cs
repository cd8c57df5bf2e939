/*
 * Shows a red localized HUD warning whenever the commander collides with this 2D wall.
 */
using UnityEngine;

public class OS_TutorialMissionBound : MonoBehaviour {

	void OnCollisionEnter2D(Collision2D coll) {
        if(coll.gameObject.CompareTag("TAG_OS_COMMANDER")) {
            OS_GameController.instance.hudText.Add(TextManager.GetText("TUTORIAL_MISSION_20UNINT_SHOULD_BE_FINISHED_INFO"), Color.red, 1.0f);
        }
    }

}
