/*
 * Applies per-category audio volumes, which are stored as 0–100 percent and divided by 100 before
 * they reach AudioController. Turning a category on restores its stored level, and turning it off
 * sets it to 0.
 */
using UnityEngine;

public class BRANELOR_AudioConfig : MonoBehaviour {
	public static BRANELOR_AudioConfig instance;
	
    public float Music_Volume = 100.0f;
    public float SFX_Volume   = 100.0f;
    public float Voice_Volume = 100.0f;	

	void Awake() {
		instance = this;
	}
	// Use this for initialization
	void Start () {
		
		TurnOnBGM();
		TurnOnSFX();
	}
	
	public void TurnOffBGM() {
        AudioController.SetCategoryVolume("Music", 0.0f);
    }

    public void TurnOffSFX() {
        // The effects switch also covers the Voice category, so voice is muted together with
        // effects.
        AudioController.SetCategoryVolume("SFX", 0.0f);
        AudioController.SetCategoryVolume("Voice", 0.0f);
    }

    public void TurnOnBGM() {
        AudioController.SetCategoryVolume("Music", this.Music_Volume / 100.0f);
    }

    public void TurnOnSFX() {
        AudioController.SetCategoryVolume("SFX", this.SFX_Volume / 100.0f);
        AudioController.SetCategoryVolume("Voice", this.Voice_Volume / 100.0f);
    }
	
	void restorePref() {
	}
}
