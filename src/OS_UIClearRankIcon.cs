/*
 * Hides the icon for ranks below 0; otherwise it picks the sprite by formatting spriteNameFormat
 * with the rank.
 */
using UnityEngine;


public class OS_UIClearRankIcon : MonoBehaviour {

	public UISprite spriteClearRankIcon;

	public string spriteNameFormat;

	public void setClearRank(int clearRank) {
		spriteClearRankIcon.gameObject.SetActive(clearRank > -1);
		spriteClearRankIcon.spriteName = string.Format(spriteNameFormat, clearRank);
	}
}
