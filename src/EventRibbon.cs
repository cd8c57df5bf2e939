using UnityEngine;
using System.Collections;

/// <summary>
/// An event ribbon on a shop tab, shown only while the level data's event_ribbon table has a ribbon
/// for its key (ribbon_img, the sprite; ribbon_img_text, its caption; by 1-based index).
/// </summary>
public class EventRibbon : MonoBehaviour {
	public string dataKey;
	public int index = 1;
	public UISprite sprite;
	public UILabel lblText;

	void OnEnable() {
		Hashtable ribbons = GameProgressManager.GetInstance().Event_ribbon;
		Hashtable entry = ribbons != null ? ribbons[dataKey] as Hashtable : null;
		ArrayList imgs = entry != null ? entry["ribbon_img"] as ArrayList : null;
		ArrayList texts = entry != null ? entry["ribbon_img_text"] as ArrayList : null;

		string img = imgs != null && index >= 1 && index <= imgs.Count ? imgs[index - 1] as string : null;
		if(string.IsNullOrEmpty(img)) {
			setVisible(false);
			return;
		}
		setVisible(true);
		if(sprite != null)
			sprite.spriteName = img;
		if(lblText != null && texts != null && index <= texts.Count)
			lblText.text = texts[index - 1] as string;
	}

	// Hides the ribbon's parts rather than this object, so it is checked again on the next enable.
	void setVisible(bool on) {
		if(sprite != null)
			sprite.gameObject.SetActive(on);
		if(lblText != null)
			lblText.gameObject.SetActive(on);
	}
}
