using UnityEngine;

/// <summary>
/// The product icon of an inbox message: its sprite follows the message's product type.
/// </summary>
public class UIMCS_InboxPrIcon : MonoBehaviour {
	// Sprite names as "<prefix><type>", e.g. inbox_pr_coins.
	public string spritePrefix = "inbox_pr_";

	// A normal message keeps the last sprite: its product panel is hidden by the cell.
	public void setMsgPrType(Cell_Inbox.MSG_TYPE type) {
		if(type == Cell_Inbox.MSG_TYPE.normal)
			return;
		UISprite sprite = GetComponent<UISprite>();
		if(sprite != null)
			sprite.spriteName = spritePrefix + type.ToString();
	}
}
