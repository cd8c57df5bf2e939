using UnityEngine;

/// <summary>
/// Draws the eye to a button while animating: it pulses in scale, growing by up to `pulse`
/// (0.1 = 10%) and back once per period (seconds). Stopping puts the original scale back.
/// </summary>
public class UIMCSAnimation : MonoBehaviour {

	public float pulse = 0.1f;
	public float period = 0.8f;

	bool animating;
	bool hasBaseScale;
	Vector3 baseScale;
	float elapsed;

	public void SetAnimate(bool animate) {
		if(!hasBaseScale) {
			baseScale = transform.localScale;
			hasBaseScale = true;
		}
		if(animate && !animating) {
			elapsed = 0;
		}
		animating = animate;
		if(!animating) {
			transform.localScale = baseScale;
		}
	}

	void Update() {
		if(!animating || period <= 0) {
			return;
		}
		elapsed += Time.deltaTime;
		// Each period the scale rises evenly from 1 to 1+pulse and falls back to 1.
		float t = Mathf.Repeat(elapsed, period) / period;
		float k = 1f - Mathf.Abs(1f - 2f * t);
		transform.localScale = baseScale * (1f + pulse * k);
	}
}
