using UnityEngine;

/// <summary>
/// Volumes of the music, effect and voice categories, from 0 to 1, set from the settings panel
/// and kept in PlayerPrefs as whole percents. A category plays at its volume while the player's
/// on/off option for it (UserPrefsManager) is on, and is silent otherwise.
/// </summary>
public class BRANELORAudioManager : MonoBehaviour {

	public static BRANELORAudioManager instance;

	public float volume_bgm = 1f;
	public float volume_effect = 1f;
	public float volume_voice = 1f;

	const string kVolumeBGM = "DF_VOLUME_BGM";
	const string kVolumeSFX = "DF_VOLUME_SFX";
	const string kVolumeVoice = "DF_VOLUME_VOICE";

	// Off while something else, such as a full-screen movie, needs the music silent.
	bool bgmOn = true;

	void Awake() {
		// One manager lives across scenes; a second copy brought by a later scene removes itself.
		if(instance != null && instance != this) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);

		volume_bgm = loadVolume(kVolumeBGM, volume_bgm);
		volume_effect = loadVolume(kVolumeSFX, volume_effect);
		volume_voice = loadVolume(kVolumeVoice, volume_voice);
		applyVolumes();
	}

	void OnDestroy() {
		if(instance == this) {
			instance = null;
		}
	}

	public void setVolumeBGM(float volume) {
		volume_bgm = Mathf.Clamp01(volume);
		saveVolume(kVolumeBGM, volume_bgm);
		applyVolumes();
	}

	public void setVolumeSFX(float volume) {
		volume_effect = Mathf.Clamp01(volume);
		saveVolume(kVolumeSFX, volume_effect);
		applyVolumes();
	}

	public void setVolumeVoice(float volume) {
		volume_voice = Mathf.Clamp01(volume);
		saveVolume(kVolumeVoice, volume_voice);
		applyVolumes();
	}

	/// <summary>
	/// Silences the music or gives it back its volume; the stored volume is not changed.
	/// </summary>
	public void toggleBGM(bool on) {
		bgmOn = on;
		applyVolumes();
	}

	public void applyVolumes() {
		AudioController.SetCategoryVolume("BGM", bgmOn && UserPrefsManager.getOptionBGM() ? volume_bgm : 0f);
		AudioController.SetCategoryVolume("SFX", UserPrefsManager.getOptionSFX() ? volume_effect : 0f);
		AudioController.SetCategoryVolume("Voice", UserPrefsManager.getOptionSFX() ? volume_voice : 0f);
	}

	static float loadVolume(string key, float defaultVolume) {
		return PlayerPrefs.GetInt(key, Mathf.RoundToInt(defaultVolume * 100)) / 100f;
	}

	static void saveVolume(string key, float volume) {
		PlayerPrefs.SetInt(key, Mathf.RoundToInt(volume * 100));
		PlayerPrefs.Save();
	}
}
