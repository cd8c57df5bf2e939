using UnityEngine;

/// <summary>
/// Player options kept in PlayerPrefs: background music, sound effects and the low-spec mode.
/// Music and effects are on and the low-spec mode off until the player changes them.
/// </summary>
public class UserPrefsManager {

	const string kOptionBGM = "DF_OPTION_BGM";
	const string kOptionSFX = "DF_OPTION_SFX";
	const string kOptionLowOp = "DF_OPTION_LOW_OP";

	public static bool getOptionBGM() {
		return PlayerPrefs.GetInt(kOptionBGM, 1) == 1;
	}

	public static bool getOptionSFX() {
		return PlayerPrefs.GetInt(kOptionSFX, 1) == 1;
	}

	public static bool getOptionLowOp() {
		return PlayerPrefs.GetInt(kOptionLowOp, 0) == 1;
	}

	public static void setPrefBGM(bool on) {
		PlayerPrefs.SetInt(kOptionBGM, on ? 1 : 0);
		PlayerPrefs.Save();
		applyAudioOptions();
	}

	public static void setPrefSFX(bool on) {
		PlayerPrefs.SetInt(kOptionSFX, on ? 1 : 0);
		PlayerPrefs.Save();
		applyAudioOptions();
	}

	/// <summary>
	/// The options take effect at once. With the audio manager present its volumes are kept;
	/// without it a category is simply full or silent. Voice follows the effects switch.
	/// </summary>
	static void applyAudioOptions() {
		if(BRANELORAudioManager.instance != null) {
			BRANELORAudioManager.instance.applyVolumes();
			return;
		}
		AudioController.SetCategoryVolume("BGM", getOptionBGM() ? 1f : 0f);
		AudioController.SetCategoryVolume("SFX", getOptionSFX() ? 1f : 0f);
		AudioController.SetCategoryVolume("Voice", getOptionSFX() ? 1f : 0f);
	}
}
