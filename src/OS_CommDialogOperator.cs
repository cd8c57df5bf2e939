using UnityEngine;

/// <summary>
/// The operator's face on the radio message window.
/// </summary>
public class OS_CommDialogOperator : MonoBehaviour
{
	public enum OPERATOR_FACE
	{
		BAD
	}

	public UISprite face;

	public string spriteNameFormat = "operator_face_{0}";

	public void setFace(OS_CommDialogOperator.OPERATOR_FACE f)
	{
		this.face.spriteName = string.Format(this.spriteNameFormat, f.ToString().ToLower());
	}
}
