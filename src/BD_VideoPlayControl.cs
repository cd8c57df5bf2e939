/*
 * Drives video playback: the seek slider, an auto-hiding controller and karaoke lyrics.
 * buildLyrics loads the current song's lines from a JSON text asset, converting each timestamp to
 * milliseconds. Each frame, Update matches the player's seek position to the line just reached and
 * splits that line into timed entries per character or word, each with highlight markup. It then
 * shows the entry for the current time. Status changes start recording on play and wrap up the
 * scene at the end, and seeks stop 5000 ms short of the end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using KGFUtils;

[System.Serializable]
public class BDLyric{
	public float time;
	public string text;
	public float offset;
	public ArrayList charTimes;
}

public class BD_VideoPlayControl : MonoBehaviour {
	
	public enum CONTROLLER_MODE{controller_in,controller_out};
	public enum STATE{playing,end}
	
	public MediaPlayerCtrl mediaPlayer;
	public UISlider slider;
	public Animator controllerAnimator;
	public UILabel lblLyrics;
	
	public List<BDLyric> lyrics;
	
	private int duration;	

	private float idleTimeMax=3f;
	public CONTROLLER_MODE controllerMode;
	
	/// <summary>
	/// When true, lines are highlighted word by word, with charTimes indexed by word, instead of
	/// character by character.
	/// </summary>
	bool seperateBySpace = false;
	public List<BDLyric> currentRunningLyric ;
	/// <summary>
	/// Starting at negative infinity lets the first frame match the latest line already reached.
	/// </summary>
	float lastTime = float.NegativeInfinity;
	MediaPlayerCtrl.MEDIAPLAYER_STATE lastState;
	
	float idleTimer;
	
	int lyricsIndex;
	BDLyric lastLyric;
	BDLyric lastHighghted;
	int lyricScale=1;

	public STATE state ;
	
	float currentTime;
	
	bool isPaused;


	/// <summary>
	/// True while the slider thumb is held. It stops the slider following playback, blanks the
	/// lyrics, pauses the idle timer and holds back end-of-video handling.
	/// </summary>
	bool isUpatingSeek;
	
	// Use this for initialization
	IEnumerator Start () {
		
		//setup seek slider
		if(BD_VideoManager.instance.playMode==BD_VideoManager.PLAY_MODE.sing_along){
			// Separate PlayerPrefs keys set slider visibility for sing-along and plain playback;
			// any value other than 0 or 1 leaves the slider as it is.
			if(PlayerPrefs.GetInt ("songRecordSilder" ,0)==0){
				slider.gameObject.SetActive(false);
			}else if(PlayerPrefs.GetInt ("songRecordSilder" ,0)==1){
				slider.gameObject.SetActive(true);
			}
		}else{
			if(PlayerPrefs.GetInt ("songPlaySilder" ,0)==0){
				slider.gameObject.SetActive(false);
			}else if(PlayerPrefs.GetInt ("songPlaySilder" ,0)==1){
				slider.gameObject.SetActive(true);
			}
		}
		
		slider.value = 0;
		UIEventListener fgl = UIEventListener.Get(slider.thumb.gameObject);
		fgl.onPress += OnPressForeground;
		
		buildLyrics();
		// This pass splits every line once, only to log entries whose times do not increase. The
		// label is cleared afterwards and Update rebuilds each line when it is reached.
		for(int k = 0 ;k<lyrics.Count ;k++){
			BDLyric lyric = lyrics[k];
			if(lyric!=null){
				if(!seperateBySpace){
					BDLyric nextLyric = getNextLyric(lyric);
					currentRunningLyric.Clear();
					if(nextLyric!=null){
						float duration = (nextLyric.time - lyric.time);
						
						
						// Every character i needs a charTimes[i]; a line with fewer timestamps
						// than characters throws out of range.
						int numLyricChar = lyric.text.Length;
						for(int i=0;i<numLyricChar;i++){
							BDLyric newLyric = new BDLyric();
							ArrayList ct = lyric.charTimes;
							print ("_charTimes[i].ToString():"+ct[i].ToString());
							string[] time=ct[i].ToString().Split('.');
							if(time.Length==2){
								// "s.t" becomes s×1000 + t/30×1000 − 300 + offset, so the last
								// part counts thirtieths of a second. For example, "12.15" with no
								// offset gives 12000 + 500 − 300 = 12200.
								newLyric.time = float.Parse(time[0]) * 1000 + float.Parse(time[1])/(30f) * 1000 - 300f + lyric.offset;
							}else if(time.Length==3){
								newLyric.time = float.Parse(time[0]) * 60 * 1000 + float.Parse(time[1]) * 1000 + float.Parse(time[2])/(30f) * 1000 - 300f + lyric.offset;
							}
							// The [FFFF00]…[-] markup colors the text so far in yellow; for "abc"
							// with i = 1 it gives "[FFFF00]ab[-]c".
							string highLightedText ="[FFFF00]"+ lyric.text.Substring(0,i+1)+"[-]";
							string otherText =  lyric.text.Substring(i+1,numLyricChar-(i+1));
							newLyric.text = highLightedText+otherText;
							currentRunningLyric.Add(newLyric);
						}
					}else{
						lblLyrics.text  = lyric.text;
					}
				}else{
					BDLyric nextLyric = getNextLyric(lyric);
					currentRunningLyric.Clear();
					if(nextLyric!=null){
						float duration = (nextLyric.time - lyric.time);
						string[] lyricWords =lyric.text.Split(' ');
						int numLyricChar = lyricWords.Length;
						for(int i=0;i<numLyricChar;i++){
							BDLyric newLyric = new BDLyric();
							ArrayList ct = lyric.charTimes;
							string[] time=ct[i].ToString().Split('.');
							if(time.Length==2){
								newLyric.time = float.Parse(time[0]) * 1000 + float.Parse(time[1])/(30f) * 1000 - 300f + lyric.offset;
							}else if(time.Length==3){
								newLyric.time = float.Parse(time[0]) * 60 * 1000 + float.Parse(time[1]) * 1000 + float.Parse(time[2])/(30f) * 1000 - 300f + lyric.offset;
							}
							
							string highLightedText ="[FFFF00]";
							for(int j=0;j<i+1;j++){
								// Each word is followed by a space, so the built text ends with a
								// trailing space.
								highLightedText+=lyricWords[j]+" ";
							}
							highLightedText+="[-]";
							string otherText="";
							for(int j=i+1;j<numLyricChar;j++){
								otherText+=lyricWords[j]+" ";
							}
							newLyric.text = highLightedText+otherText;
							currentRunningLyric.Add(newLyric);
						}
					}else{
						lblLyrics.text  = lyric.text;
					}
				}
				
				
				// This local shadows the lastTime field, so the check does not disturb the
				// playback matching.
				float lastTime=0;
				foreach(BDLyric _l in currentRunningLyric){
					print ("t:"+_l.time +" > " +_l.text);
					if(lastTime>=_l.time ){
						Debug.LogError(">> Error:"+_l.text+"("+_l.time+")");
					}
					lastTime=_l.time;
				}
			}
			
			print ("------------------------------------------");
		}
		
		lblLyrics.text="";
		
		slider.onDragFinished += OnDragFinished;
		EventDelegate.Add (slider.onChange, OnChangeSeek);
		
		state = STATE.playing;
		yield return null;
		// The controller slides in one frame after playback state is set.
		setControllerMode(CONTROLLER_MODE.controller_in);
		
		yield return null;
	}

	
	/// <summary>
	/// The idle timer resets on every change, so auto-hide counts from the latest switch.
	/// </summary>
	void setControllerMode(CONTROLLER_MODE mode){
		controllerMode = mode;
		if(controllerMode==CONTROLLER_MODE.controller_in){
			controllerAnimator.SetTrigger("controller_in");
			idleTimer=0;
		}else if(controllerMode==CONTROLLER_MODE.controller_out){
			controllerAnimator.SetTrigger("controller_out");			
			idleTimer=0;
		}
	}
	void buildLyrics(){
		// currentSongIndex counts from 1, while the lyrics asset is a list of songs counting from
		// 0.
		int lyricIndex = BD_VideoManager.instance.currentSongIndex-1;
		print ("lyricIndex:"+lyricIndex);
		if(BD_VideoManager.instance.currentSongIndex == 9 || BD_VideoManager.instance.currentSongIndex == 10 ){
			seperateBySpace = true;
		}
		
		seperateBySpace = false;
		
		print ("seperateBySpace:"+seperateBySpace);
		
		TextAsset lyric = BD_LevelManager.infoAssetBundle.Load("lyrics_careok",typeof(TextAsset)) as TextAsset ;
		
		ArrayList lyricsFile = (ArrayList)DorroRix.MiniJSON.jsonDecode(lyric.text)	;	
		lyrics.Clear();
		string lyricText = string.Empty;
		// Each entry needs time, text and char; offset is optional and defaults to 0.
		foreach(Hashtable _t in lyricsFile[lyricIndex] as ArrayList){
			BDLyric l = new BDLyric();
			string[] time=_t["time"].ToString().Split('.');
			// A timestamp with neither two nor three parts is only printed, and the line keeps
			// time 0.
			if(time.Length!=3 && time.Length!=2) print ("error:"+_t["time"]);
			
			float offset = 0;
			if(_t.ContainsKey("offset")){
				offset= BRANELORSysUtil.toFloat(_t,"offset");
			}
			
			if(time.Length==2){
				l.time = float.Parse(time[0]) * 1000 + float.Parse(time[1])/(30f) * 1000 - 300f + offset;
			}else if(time.Length==3){
				l.time = float.Parse(time[0]) * 60 * 1000 + float.Parse(time[1]) * 1000 + float.Parse(time[2])/(30f) * 1000 - 300f + offset;
			}
			l.offset=offset;
			// Trims the text and shortens runs of spaces: two, three or four spaces all become
			// one.
			l.text =_t["text"].ToString().Trim().Replace("   "," ").Replace("  "," ");
			lyricText+=l.text;
			l.charTimes = _t["char"] as ArrayList;
			
			print (l.time+" : "+l.text+">>"+l.charTimes.Count);
			
			lyrics.Add(l);
		}
		
		// Start's pass and Update both need this list, so buildLyrics must run first.
		currentRunningLyric = new List<BDLyric>();
		print ("done building lyrics:"+lyrics.Count);
	}
	
	/// <summary>
	/// Scans from the end and returns the latest entry already reached, or null before the first
	/// entry's time.
	/// </summary>
	BDLyric getHighlightedLyric(float lastTime , float currentTime){
		for(int k = currentRunningLyric.Count-1 ;k>=0;k--){
			if(currentTime >= currentRunningLyric[k].time){
				return currentRunningLyric[k];
			}
		}
		return null;
	}
	
	/// <summary>
	/// Returns the latest line whose time falls within (lastTime, currentTime], so every line starts
	/// once as time moves forward and a skip shows the line now playing.
	/// </summary>
	BDLyric getMatchLyric(float lastTime , float currentTime){
		for(int k = lyrics.Count-1 ;k>=0;k--){
			BDLyric _lyric = lyrics[k];
			if(lastTime < _lyric.time &&  currentTime >= _lyric.time ){
				return _lyric;
			}
		}
		return null;
	}
	/// <summary>
	/// Lines are found by reference. The last line, or a line not in the list, gives null, and one
	/// lookup costs a scan of the list.
	/// </summary>
	BDLyric getNextLyric(BDLyric lyric){
		for(int i = 0 ;i<lyrics.Count;i++){
			if(lyric.Equals( lyrics[i]) &&i<lyrics.Count-1){
				return lyrics[i+1];
			}
		}
		return null;
	}
	
	// Update is called once per frame
	void Update () {
		if(!isUpatingSeek ){
			// The slider shows seek position over duration; 30000 of 120000 gives 0.25.
			slider.value =((float) (mediaPlayer.GetSeekPosition())/(float) mediaPlayer.GetDuration());
		}else{
			lblLyrics.text="";
		}
		
		if(BD_VideoManager.instance.playMode==BD_VideoManager.PLAY_MODE.sing_along){
			currentTime = mediaPlayer.GetSeekPosition();
			BDLyric newLyric = getMatchLyric(lastTime , currentTime);
			// lastLyric stops the same line from being rebuilt on later frames.
			if(newLyric!=null && lastLyric!=newLyric){
				lastLyric =newLyric;
				if(!seperateBySpace){
					BDLyric nextLyric = getNextLyric(newLyric);
					currentRunningLyric.Clear();
					if(nextLyric!=null){
						float duration = (nextLyric.time - newLyric.time);						
						int numLyricChar = newLyric.text.Length;
						for(int i=0;i<numLyricChar;i++){
							BDLyric nLyric = new BDLyric();
							ArrayList ct = newLyric.charTimes;
							string[] time=ct[i].ToString().Split('.');
							if(time.Length==2){
								nLyric.time = float.Parse(time[0]) * 1000 + float.Parse(time[1])/(30f) * 1000 - 300f + newLyric.offset;
							}else if(time.Length==3){
								nLyric.time = float.Parse(time[0]) * 60 * 1000 + float.Parse(time[1]) * 1000 + float.Parse(time[2])/(30f) * 1000 - 300f + newLyric.offset;
							}
							string highLightedText ="[FFFF00]"+ newLyric.text.Substring(0,i+1)+"[-]";
							string otherText =  newLyric.text.Substring(i+1,numLyricChar-(i+1));
							nLyric.text = highLightedText+otherText;
							currentRunningLyric.Add(nLyric);
						}
					}else{
						// The final line has no next line to bound it, so it is shown whole with
						// no highlighting.
						lblLyrics.text  = newLyric.text;
					}
				}else{
					BDLyric nextLyric = getNextLyric(newLyric);
					currentRunningLyric.Clear();
					if(nextLyric!=null){
						float duration = (nextLyric.time - newLyric.time);
						string[] lyricWords =newLyric.text.Split(' ');
						int numLyricChar = lyricWords.Length;
						for(int i=0;i<numLyricChar;i++){
							BDLyric _newLyric = new BDLyric();
							ArrayList ct = newLyric.charTimes;
							string[] time=ct[i].ToString().Split('.');
							if(time.Length==2){
								_newLyric.time = float.Parse(time[0]) * 1000 + float.Parse(time[1])/(30f) * 1000 - 300f + newLyric.offset;
							}else if(time.Length==3){
								_newLyric.time = float.Parse(time[0]) * 60 * 1000 + float.Parse(time[1]) * 1000 + float.Parse(time[2])/(30f) * 1000 - 300f + newLyric.offset;
							}
							
							string highLightedText ="[FFFF00]";
							for(int j=0;j<i+1;j++){
								highLightedText+=lyricWords[j]+" ";
							}
							highLightedText+="[-]";
							string otherText="";
							for(int j=i+1;j<numLyricChar;j++){
								otherText+=lyricWords[j]+" ";
							}
							_newLyric.text = highLightedText+otherText;
							currentRunningLyric.Add(_newLyric);
						}
					}else{
						lblLyrics.text  = newLyric.text;
					}
				}				
			}
			if(currentRunningLyric.Count>0){
				BDLyric hlLyric = getHighlightedLyric( lastTime , currentTime);
				// The label is rewritten only when the highlighted entry changes.
				if(hlLyric!=null && lastHighghted!=hlLyric){
					lastHighghted= hlLyric;
					lblLyrics.text = hlLyric.text;
					
					lyricScale*=-1;
				}
			}
			// The next frame matches only lines in (lastTime, currentTime]. After a seek back from
			// 50000 to 20000 nothing matches until playback passes the next line start.
			lastTime = currentTime;
		}
		
		
		MediaPlayerCtrl.MEDIAPLAYER_STATE _p = mediaPlayer.Call_GetStatus() ;
		// Fires handlers on a change of player status, and retries an end that was deferred while
		// dragging.
		if(lastState!= _p && _p ==MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING){
			OnPlaying();
		}else if(lastState!= _p && _p ==MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED){
			OnPaused();
			
		}else if(_p == MediaPlayerCtrl.MEDIAPLAYER_STATE.END && (lastState!= _p || (state==STATE.playing && !isUpatingSeek))){
			OnEndPlaying();
		}
		
		lastState = 	_p;
		
		// The idle timer runs only while playing and not dragging; after 3 s the controller slides
		// out.
		if(_p == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING && 	!isUpatingSeek){
			idleTimer+=Time.deltaTime;
			if(idleTimer >idleTimeMax && controllerMode == CONTROLLER_MODE.controller_in){
				setControllerMode(CONTROLLER_MODE.controller_out);
			}
		}else{
			idleTimer=0;
		}
	}
	
	public void debugForceEnd(){
		OnEndPlaying();
	}

	void OnEndPlaying(){
		isPaused=true;
		
		doEndOfVideo();
	}
	void OnPaused(){
		isPaused=true;
	}
	void OnPlaying(){
		isPaused=false;
		
		// Called on every change to PLAYING, including resuming from a pause.
		BD_VideoPlayerSceneController.instance.startVideoRecording();
	}
	
	void doEndOfVideo(){
		
		// The state check runs the wrap-up once, and the seek check defers it while dragging;
		// Update retries it later.
		if(!isUpatingSeek && state ==STATE.playing){
			state = STATE.end;
			
			if(BRANELORWebcam.instance!=null){
				BRANELORWebcam.instance.setDestroy();
			}
			
			BD_VideoPlayerSceneController.instance.closeVideoRecording(false);
			
			BD_PlayerData.instance.onSongFinished();
		}		
	}
	
	
	//Slider Handler
	protected void OnPressForeground (GameObject go, bool isPressed) {
		print ("touch begin");
		// Pressing sets the flag and releasing clears it.
		isUpatingSeek=isPressed;
	}
	private void OnDragFinished(){
		print ("touch end");
		isUpatingSeek=false;
		
		// With a 200000 duration the threshold is 0.975, so a drag released past it seeks to
		// 195000.
		float  threshold = (float) (mediaPlayer.GetDuration()-5000) /  (float) mediaPlayer.GetDuration() ;
		if(slider.value>threshold){
			mediaPlayer.SeekTo(mediaPlayer.GetDuration() - 5000);
			slider.value = threshold;
		}

		
	}
	
	
	void OnChangeSeek(){
		// Live seeking happens only while the thumb is held and below the threshold; further
		// positions are handled when the drag finishes.
		if(isUpatingSeek){
			float  threshold = (float) (mediaPlayer.GetDuration()-5000) /  (float) mediaPlayer.GetDuration() ;
			if(slider.value <threshold){
				float f = slider.value;
				int d1 = (int) (f * mediaPlayer.GetDuration());
				print ("new Seek Time:"+d1);
				mediaPlayer.SeekTo(d1);			
			}
		}
	}
	
	public void onPlayPauseToggleChange(){
		// A checked toggle means paused, and any press resets the idle timer.
		if(UIToggle.current.value==true){
			mediaPlayer.Pause();
		}else{
			mediaPlayer.Play();
		}
		
		idleTimer=0;
	}
	
	public void onClickBackground(){
		print ("onClickBackground");
		if(controllerMode == CONTROLLER_MODE.controller_in){
			setControllerMode(CONTROLLER_MODE.controller_out);
		}else if(controllerMode ==CONTROLLER_MODE.controller_out){
			setControllerMode(CONTROLLER_MODE.controller_in);
		}
	}
}
