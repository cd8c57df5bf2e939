using UnityEngine;

/// <summary>
/// The fold-out panel for asking friends for a commander; toggle opens or closes it.
/// </summary>
public class OS_UI_InviteRequestPanel : MonoBehaviour
{
	public GameObject contents;

	public void toggle()
	{
		AudioController.Play("sfx_gui_click");
		this.contents.SetActive(!this.contents.activeSelf);
	}
}
