/*
 * Places a GUI arrow, either once at an offset from a GUI transform or every frame over a world
 * transform. The world position is projected through the main camera's screen space into the GUI
 * camera. The button closes the enclosing message box.
 */
using UnityEngine;

public class OS_OperatorUserInteractionDialog : MonoBehaviour
{
	public GameObject arrow;

	public Transform arrowTarget;

	private Vector3 pos;

	public void setArrowWorldPosition(Transform t)
	{
		this.arrowTarget = t;
	}

	public void setArrowGUIPosition(Transform t)
	{
		this.pos = t.position;
		this.pos.z = 0f;
		// Small down-right offset from the given GUI point.
		this.pos.y -= 0.14f;
		this.pos.x += 0.14f;
		this.arrow.transform.position = this.pos;
	}

	public void onClickBtn()
	{
		NGUITools.FindInParents<UIMCSMessageBox>(base.transform).cancelDialog();
	}

	private void Update()
	{
		if (this.arrowTarget != null)
		{
			// While arrowTarget is set, this per-frame tracking overrides any position set by
			// setArrowGUIPosition.
			this.pos = OS_GameController.instance.gameMainCam.WorldToScreenPoint(this.arrowTarget.position);
			this.pos = OS_GameController.instance.gameGUICam.ScreenToWorldPoint(this.pos);
			this.pos.z = 0f;
			arrow.transform.position = this.pos;
		}
	}
}
