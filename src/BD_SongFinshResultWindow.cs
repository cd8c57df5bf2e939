/*
 * Result window shown after a song. Its buttons replay the video player level, return home, or
 * prepare the next song and load the player only if the video manager says it should play.
 * setDelta runs a one-second count-up from zero to the star gain with sound, then adds the stars
 * to the player data, passing a description when one is given.
 */
using UnityEngine;
using System.Collections;
using DorroRix;

public class BD_SongFinshResultWindow : MonoBehaviour {

	public UILabel lblStarDeltaCnt;

	int delta = 0;

	public void OnSongReplay(){
		LoadSceneManager.LoadLevel("level_video_player");
	}

	public void OnSongReturnToList(){
		LoadSceneManager.LoadLevel("home");
	}

	public void OnSongNext(){
		StartCoroutine(coSongNext());
	}

	IEnumerator coSongNext(){
		print("nextSong");
		yield return StartCoroutine(BD_VideoManager.instance.prepareNextSong());
		if(BD_VideoManager.instance.shouldPlay){
			LoadSceneManager.LoadLevel("level_video_player");
		}

	}

	public void setDelta(int delta){
		this.delta = delta;
		StartCoroutine(doAnimation());
	}

	public void setDelta(int delta, string desc){
		this.delta = delta;
		StartCoroutine(doAnimation(desc));
	}

	IEnumerator  doAnimation(){
		yield return null;
		//start anim
		AudioController.Play("sfx_money_count_lp");
		// iTween calls OnTweenStar by name on this object on each update with the current value.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", delta, "time", 1.0f,
		                                       "onupdate", "OnTweenStar"));
		yield return new WaitForSeconds(1);
		AudioController.Stop("sfx_money_count_lp");
		AudioController.Play("sfx_money_count_done");
		// Stars are added only after the count-up, and again on every setDelta call.
		BD_PlayerData.instance.addStar(delta);
	}
	IEnumerator  doAnimation(string desc){
		yield return null;
		//start anim
		AudioController.Play("sfx_money_count_lp");
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", delta, "time", 1.0f,
		                                       "onupdate", "OnTweenStar"));
		yield return new WaitForSeconds(1);
		AudioController.Stop("sfx_money_count_lp");
		AudioController.Play("sfx_money_count_done");
		BD_PlayerData.instance.addStar(delta, desc);
	}
	void OnTweenStar(float amount){
		AudioController.Play("fx_home_button_click");
		// The 00 format rounds and pads: a value of 7.6 shows as +08.
		lblStarDeltaCnt.text =  string.Format("+{0:00}", amount);
	}

	IEnumerator openSongIntro(){
		Song song = BD_VideoManager.instance.song;
		
		string title = TextManager.GetText(song.Title);
		string song_intro = TextManager.GetText(song.SongIntro);
		UIMCSMessageBox box = GameUtil.createMessageBox(title, song_intro, null, null, 0f);
		yield return StartCoroutine(box.show());
		box.close();
		yield return null;
	}
}
