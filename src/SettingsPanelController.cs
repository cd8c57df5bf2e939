/*
 * Binds the settings sliders to BRANELORAudioManager and offers returning to the title scene or
 * restarting the current scene. Start copies the current BGM, effect and voice volumes into the
 * sliders. Each slider callback reads UIProgressBar.current, so each one must be wired to its
 * matching slider.
 */
using UnityEngine;
using System.Collections;

public class SettingsPanelController : MonoBehaviour {
	
	public UISlider sliderBGM;
	public UISlider sliderEffect;
	public UISlider sliderVoice;

	public void setMode(BD_GameModeManager.GAME_MODE game_mode){
	}
	
	void Start () {
		sliderBGM.value=BRANELORAudioManager.instance.volume_bgm;
		sliderEffect.value=BRANELORAudioManager.instance.volume_effect;
		sliderVoice.value=BRANELORAudioManager.instance.volume_voice;
	}
	
	public void setBGMVolume(){
		BRANELORAudioManager.instance.setVolumeBGM(UIProgressBar.current.value);
	}
	
	public void setEffectVolume(){
		BRANELORAudioManager.instance.setVolumeSFX(UIProgressBar.current.value);
	}
	
	public void setVoiceVolume(){
		BRANELORAudioManager.instance.setVolumeVoice(UIProgressBar.current.value);
	}
	
	
	IEnumerator  onClickGoToTitle(){
		// The pause froze time; the scene change's cut-in runs on scaled time.
		Time.timeScale = 1;
		LoadSceneManager.LoadLevel("title");
		yield return null;
	}
	
	IEnumerator  onClickRestart(){	
		Time.timeScale = 1;
		// Reloads the current scene by name after restoring the time scale.
		LoadSceneManager.LoadLevel(Application.loadedLevelName);
		yield return null;
	}
}
