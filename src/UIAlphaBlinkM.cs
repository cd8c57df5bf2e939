using UnityEngine;

/// <summary>
/// Blinks a widget while enabled: its alpha swings between minAlpha and maxAlpha and back once
/// per period (seconds). When disabled the widget keeps the alpha it last had.
/// </summary>
public class UIAlphaBlinkM : MonoBehaviour {

	public UIWidget widget;

	public float minAlpha = 0f;
	public float maxAlpha = 1f;
	public float period = 1f;

	float elapsed;

	void Awake() {
		if(widget == null) {
			widget = GetComponentInChildren<UIWidget>();
		}
	}

	void OnEnable() {
		// Each blink starts from full.
		elapsed = 0;
	}

	void Update() {
		if(widget == null || period <= 0) {
			return;
		}
		elapsed += Time.deltaTime;
		// A triangle wave: 1 at the start of a period, 0 halfway, 1 again at the end.
		float t = Mathf.Repeat(elapsed, period) / period;
		float k = Mathf.Abs(1f - 2f * t);
		widget.alpha = Mathf.Lerp(minAlpha, maxAlpha, k);
	}
}
