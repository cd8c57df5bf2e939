using UnityEngine;

/// <summary>
/// A bar showing a value now, what the next upgrade brings, and the most it can reach: the current
/// part and the next part are two sliders over the same scale.
/// </summary>
public class OS_UI_UpgradeSlider : MonoBehaviour {
	public UISlider sliderCurrent;
	public UISlider sliderNext;

	public void setValue(float current, float next, float max) {
		float cur = max > 0 ? Mathf.Clamp01(current / max) : 0;
		float nxt = max > 0 ? Mathf.Clamp01(next / max) : 0;
		if(sliderCurrent != null)
			sliderCurrent.value = cur;
		if(sliderNext != null)
			sliderNext.value = nxt;
	}
}
