/*
 * A singleton holder hides its activity indicator on Awake; the abstract timer advances each
 * frame, calls OnFire once per interval and shows progress on a slider.
 */
using UnityEngine;

public class BRANELORIntervalActivityFactory : MonoBehaviour {

	public UIPanel panelActityIndicator;
	public UISlider slider;
	public UILabel lblSkillType;
	public static BRANELORIntervalActivityFactory instance;
	// Use this for initialization
	void Awake () {
		instance = this;
		panelActityIndicator.gameObject.SetActive(false);
	}
	void Start () {

	}



	public void Create(GameProgressManager.EXTRA_SKILL_TYPE skillType) {

	}
}


public abstract class BRANELORInterval_Activity : MonoBehaviour {
	public float interval;
	public float elapsed;
	UISlider slider;

	public void Init(int interval, UISlider slider) {
		this.interval = interval;
		this.slider = slider;
	}

	void Update () {
		if(interval > 0) {
			elapsed += Time.deltaTime;
			if(elapsed > interval) {
				elapsed = 0;
				OnFire();
			}
			// Elapsed restarts at 0 instead of carrying the excess, so with interval 2 the slider
			// reads 0.75 after 1.5 s and 0 on the firing frame.
			slider.sliderValue = elapsed/interval;
		}
	}


	protected abstract void OnFire();
}
