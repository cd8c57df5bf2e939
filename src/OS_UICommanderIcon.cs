using UnityEngine;

/// <summary>
/// A commander's face with its level (from its exp) and special level.
/// </summary>
public class OS_UICommanderIcon : MonoBehaviour
{
	public UISprite face;

	public UILabel lblLevel;

	public UILabel lblSpecialLevel;

	public void setCommanderInfo(string commander_id, float exp, float special_level)
	{
		OS_DB_Commander db = OS_CommanderDB.instance.getDB(commander_id);
		if (db == null)
		{
			// Users without a commander show an empty icon.
			this.face.spriteName = string.Empty;
			this.lblLevel.text = string.Empty;
			this.lblSpecialLevel.text = string.Empty;
			return;
		}
		this.face.spriteName = db.faceSprite;
		this.lblLevel.text = string.Format("LV.{0}", OS_CommanderDB.instance.getCommanderLevel(commander_id, exp));
		this.lblSpecialLevel.text = string.Format("{0:0}", special_level);
	}
}
