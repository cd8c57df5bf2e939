/*
 * Drives the on-screen controls of the recorded-video preview. Each frame, Update takes the player
 * from BD_PreviewVideoPlayer once it exists, moves the slider to the playback position unless the
 * thumb is held, reacts to status changes, and slides the controls out after three seconds of
 * playback without input. While the thumb is pressed, slider changes seek the video, with the last
 * 5000 duration units kept out of reach. Reaching the end closes the BD_PrevewPlayerMessageBox on
 * the same object.
 */
using UnityEngine;
using System.Collections;

public class BD_PreviewVideoPlayControl : MonoBehaviour {

	public MediaPlayerCtrl mediaPlayer ;

	public UISlider slider ;
	private int duration ;
	public UnityEngine.Animator controllerAnimator ;
	public CONTROLLER_MODE controllerMode ;
	public enum CONTROLLER_MODE{
		controller_in,
		controller_out,
	}


	public enum STATE{
		playing,
		end
	}

	private MediaPlayerCtrl.MEDIAPLAYER_STATE lastState ;
	/// <summary>
	/// Seconds of uninterrupted playback before the controls slide out.
	/// </summary>
	private float idleTimeMax = 3f ;
	private float idleTimer ;


	private bool isPaused ;


	public STATE state ;
	// Use this for initialization
	void Awake () {
	}

	/// <summary>
	/// True while the slider thumb is held; it stops Update from overwriting the slider and holds
	/// the idle timer at zero.
	/// </summary>
	private bool isUpatingSeek ;
	// Use this for initialization
	IEnumerator Start () {
		slider.value = 0 ;
		UIEventListener fgl = UIEventListener.Get(slider.thumb.gameObject);
		fgl.onPress += OnPressForeground;
		slider.onDragFinished += OnDragFinished ;
		EventDelegate.Add(slider.onChange,OnChangeSeek) ;

		state = STATE.playing ;
		setControllerMode(CONTROLLER_MODE.controller_in) ;
		yield return null ;
		isUpatingSeek = false ;
	}
	
	private void setControllerMode(CONTROLLER_MODE mode){
		controllerMode = mode ;
		if(controllerMode == CONTROLLER_MODE.controller_in){
			if(controllerAnimator != null){
				controllerAnimator.SetTrigger ("controller_in") ;
			}
			
			idleTimer = 0 ;
		}else if(controllerMode == CONTROLLER_MODE.controller_out){
			if(controllerAnimator != null){
				controllerAnimator.SetTrigger ("controller_out") ;
			}
			idleTimer = 0 ;
		}
	}

	// Update is called once per frame
	void Update () {
		if(mediaPlayer == null && BD_PreviewVideoPlayer.instance != null){
			mediaPlayer = BD_PreviewVideoPlayer.instance.player ;
		}

		if(mediaPlayer == null){
			return;
		}
		if(!isUpatingSeek){
			slider.value =mediaPlayer.GetSeekPosition()/(float)(mediaPlayer.GetDuration()) ;
		}
		MediaPlayerCtrl.MEDIAPLAYER_STATE state = mediaPlayer.Call_GetStatus() ;
		// Handlers fire only on the frame the status changes, not on every frame it persists.
		if(lastState != state && state == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING){
			OnPlaying() ;
		}else if(lastState != state && state == MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED){
			OnPaused() ;
		}else if(lastState != state && state == MediaPlayerCtrl.MEDIAPLAYER_STATE.END){
			OnEndPlaying() ;
		}
		lastState = state ;


		if(state == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING && ! isUpatingSeek){
			idleTimer += Time.deltaTime ;
			if(idleTimer > idleTimeMax && controllerMode == CONTROLLER_MODE.controller_in){
				setControllerMode(CONTROLLER_MODE.controller_out) ;
			}
		}else{
			idleTimer = 0 ;
		}
		
	}
	
	public void debugForceEnd(){
		OnEndPlaying() ;
	}

	private void OnEndPlaying ()
	{
		isPaused = true ;
		doEndOfVideo() ;
	}
	
	
	void OnPaused ()
	{
		isPaused = true ;
	}
	
	void OnPlaying ()
	{
		
		isPaused = false ;
	}
	
	
	private void doEndOfVideo ()
	{
		// An end reached during a drag leaves state unchanged, though the box still closes.
		if( ! isUpatingSeek && state == STATE.playing){
			state = STATE.end ;		
		}
	
		GetComponent<BD_PrevewPlayerMessageBox>().close() ;
	}
	

	protected void OnPressForeground(GameObject go, bool isPressed){		
		print("touch begin") ;
		isUpatingSeek = isPressed ;
	}

	private void OnDragFinished(){
		print("touch end") ;	
		isUpatingSeek = false ;
		// With duration 60000 the cutoff is 55000 / 60000, about 0.917; releasing the thumb past
		// it seeks to 55000 and snaps the slider back.
		float dangervalue = (float)(mediaPlayer.GetDuration()-5000)/(float)mediaPlayer.GetDuration() ;
		if(slider.value > dangervalue){
			mediaPlayer.SeekTo(mediaPlayer.GetDuration()- 5000) ;
			slider.value = dangervalue ;
		}
	}

	void OnChangeSeek(){
	// Seeks only while the thumb is held and before the cutoff, so slider moves made by Update do
	// not trigger seeks.
	if(isUpatingSeek){
			float dangervalue = (float)(mediaPlayer.GetDuration()-5000)/(float)mediaPlayer.GetDuration() ;
			if(slider.value < dangervalue){
				float value = slider.value ;
				int newSeekTime = (int)(value*mediaPlayer.GetDuration()) ;
				print("new Seek Time:"+newSeekTime) ;
				mediaPlayer.SeekTo(newSeekTime) ;		
			}
		}
		
	}
	
	public void onPlayPauseToggleChange(){
		// A checked toggle means paused; resetting idleTimer keeps the controls visible after the
		// tap.
		if(UIToggle.current.value){
			mediaPlayer.Pause() ;
		}else{			
			mediaPlayer.Play() ;			
		}
		idleTimer = 0 ;
	}
	
	public void onClickBackground(){
		UnityEngine.Debug.Log("onClickBackground") ;
		if(controllerMode == CONTROLLER_MODE.controller_in){
			setControllerMode(CONTROLLER_MODE.controller_out) ;
		}else if(controllerMode == CONTROLLER_MODE.controller_out){			
			setControllerMode(CONTROLLER_MODE.controller_in) ;
		}
	}
}
