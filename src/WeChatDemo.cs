/*
 * A Unity component that holds demo settings and helpers that scale sizes from a 480x320 reference
 * layout to the current screen.
 */
using UnityEngine;

public class WeChatDemo : MonoBehaviour {

	public Texture2D m_texToSave;
	
	float m_overrideWidth  = 480.0f;
	float m_overrideHeight = 320.0f;
	
	string m_labelOutput = "This is message output.";
	
	bool m_shareToTimeline = true;

	void Start () {	
	}

	void OnGUI () {
	}

	float GetWidthByRatio (float ratio) {
		// On a 960-pixel-wide screen, a ratio of 100 gives (960/480)*100 = 200.
		return (Screen.width / m_overrideWidth) * ratio;
	}
	
	float GetHeightByRatio (float ratio) {
		return (Screen.height / m_overrideHeight) * ratio;
	}
}
