using UnityEngine;

/// <summary>
/// The operator's dialog window: her face for the mood of the line, which of the dialog layouts
/// is shown (the layouts differ in where the pointing arrow sits), and an optional dark screen
/// behind.
/// </summary>
public class UIMCS_OpertorDialog : MonoBehaviour
{
	public enum FACE_EXPRESSION
	{
		BAD,
		GOOD,
		HAPPY,
		INFO
	}

	// One face per expression, in enum order.
	public GameObject[] faces;

	public OS_OperatorUserInteractionDialog[] dialogs;

	public GameObject blockSprite;

	private int dialogIndex;

	public void setFaceExpression(UIMCS_OpertorDialog.FACE_EXPRESSION faceEx)
	{
		for (int i = 0; i < this.faces.Length; i++)
		{
			this.faces[i].SetActive(i == (int)faceEx);
		}
	}

	public void setDialogIndex(int index)
	{
		this.dialogIndex = index;
		for (int i = 0; i < this.dialogs.Length; i++)
		{
			this.dialogs[i].gameObject.SetActive(i == index);
		}
	}

	public void setBlockSprite(bool on)
	{
		this.blockSprite.SetActive(on);
	}

	public OS_OperatorUserInteractionDialog getDialog()
	{
		if (this.dialogIndex >= 0 && this.dialogIndex < this.dialogs.Length)
		{
			return this.dialogs[this.dialogIndex];
		}
		return base.GetComponentInChildren<OS_OperatorUserInteractionDialog>();
	}
}
