/*
 * Holds the player's persisted progress as a scene singleton: star balance, stars fed toward
 * levels, share rewards and a daily attendance streak, stored through EPlayerPrefs or
 * PlayerPrefsX. Awake loads these values and then takes a penalty for days without feeding, which
 * can lower the level. Below the top level, each star coin fed moves one star from the balance
 * into feedStars, and the level comes from placing feedStars among the starLevels thresholds;
 * isLevelUp and checkFullLevelUnlocked raise the stored level and fire OnLevelUp. Star changes
 * fire OnStarChanged, and attendance changes fire OnAttendanceUpdated with the streak day.
 */
using UnityEngine;
using System.Collections ;
using System.Collections.Generic ;
using DorroRix;
using CodeStage.AntiCheat.ObscuredTypes ;

public class BD_PlayerData : MonoBehaviour {	
	public static event System.Action<int> OnAttendanceUpdated ;
	public static event System.Action OnStarChanged ;
	public static event System.Action OnLevelUp ;
	public static BD_PlayerData instance ;
	public string editorToday ;
	/// <summary>
	/// Spendable star balance, persisted under DF_STAR by addStar.
	/// </summary>
	public ObscuredInt star ;
	public System.DateTime nextAttendanceTime ;
	public int attendanceMaxMinutes ;
	/// <summary>
	/// Level derived from feedStars: 1 to starLevels.Count - 1 inside a threshold range,
	/// starLevels.Count past the last threshold, and starLevels.Count + 1 once the full level is
	/// unlocked.
	/// </summary>
	public ObscuredInt allabex_level ;
	/// <summary>
	/// Set equal to allabex_level after each level recalculation in checkRegression,
	/// restorePlayerData, isLevelUp and checkFullLevelUnlocked; getActiveLevel returns it.
	/// </summary>
	public int allabex_level_room ;
	public string lastShareDateStr ;
	public string lastFeedDateStr ;
	public ObscuredInt todayStarCollectedBySharing ;
	public int ShareRewardCnt ;
	public ObscuredInt maxCollectableStarPerDayBySharing ;
	/// <summary>
	/// Thresholds compared against feedStars: level i + 1 covers starLevels[i] up to but not
	/// including starLevels[i + 1].
	/// </summary>
	public List<ObscuredInt> starLevels ;
	public ObscuredInt feedStars ;
	/// <summary>
	/// Running total of penalty stars already taken since the last finished feed, zero or negative,
	/// so a relaunch on the same day does not take them twice.
	/// </summary>
	public int penaltyApplied ;
	public bool isRegressed ;
	public bool isWelcomOpen ;
	public BRANELORPersistentInt attendanceSequel ;

	

	
	public int getActiveLevel(){
		return allabex_level_room ;
	}
	
	private void OnEnable(){
		BD_StarCoinShooter.OnFeedStarCoin += BD_StarCoinShooter_OnFeedStarCoin;
		BD_StarCoinShooter.OnFeedStarCoinFinished += BD_StarCoinShooter_OnFeedStarCoinFinished;
	}
	
	private void OnDisable(){
		BD_StarCoinShooter.OnFeedStarCoin -= BD_StarCoinShooter_OnFeedStarCoin;
		BD_StarCoinShooter.OnFeedStarCoinFinished -= BD_StarCoinShooter_OnFeedStarCoinFinished;
	}
	
	/// <summary>
	/// restorePlayerData must run first, because checkRegression reads the lastFeedDateStr,
	/// feedStars and penaltyApplied it loads.
	/// </summary>
	private void Awake(){
		instance = this ;
		
		restorePlayerData() ;
		checkRegression() ;
		
	}
	
	
	
	
	
	/// <summary>
	/// Penalty for the dayDiff-th missed day: 2 stars per day, capped at 10 and returned negative,
	/// so day 1 gives -2, day 3 gives -6 and day 5 onward gives -10.
	/// </summary>
	private int getPenaltyStarCnt(int dayDiff){
		int cnt = Mathf.Min(10,dayDiff*2) ;
		return -1*cnt ;
	}
	
	public System.DateTime getNow(){
		return System.DateTime.Now ;
	}
	
	public void checkRegression(){
		System.DateTime lastFeedDate = System.Convert.ToDateTime(lastFeedDateStr) ;
		System.TimeSpan delta = getNow() - lastFeedDate ;
		
		// Truncated full days minus one, so less than two full days since the last feed date gives
		// no penalty; 3.5 days gives dayDiff 2.
		int dayDiff = (int)delta.TotalDays - 1 ;
		print("last feed date:"+lastFeedDate) ;
		print("now:"+getNow()) ;
		print("dayDiff:"+dayDiff) ;
		print("feedStars:"+feedStars) ;
		int prevAllabexLevel = getLevel() ;
		if(dayDiff > 0){					
			int penaltyStars = 0 ;
			
			// Sums the growing per-day penalties; for dayDiff 2 that is -2 + -4 = -6.
			for(int i=1;i<=dayDiff;i++){
				int penaltyForDay = getPenaltyStarCnt(i) ;
				print("penalty:"+penaltyForDay+" "+i) ;
				penaltyStars +=  penaltyForDay ;
			}
			
			print("total penaly to be applied:"+penaltyStars) ;
			print("penaly applied already:"+penaltyApplied) ;
			
			// Subtracting the zero-or-negative penaltyApplied leaves only the part not yet taken:
			// with -6 owed and -2 already applied this gives -4, and Min with 0 keeps the result
			// from adding stars.
			penaltyStars = Mathf.Min(penaltyStars-penaltyApplied,0) ;			
			
			print("penalty in action:"+penaltyStars) ;
			// feedStars cannot drop below zero, while penaltyApplied still grows by the full
			// penalty amount.
			int newFeedStars = Mathf.Max((int)feedStars+penaltyStars,0) ;
			setFeedStar(newFeedStars)  ;
			setPenaltyApplied(penaltyApplied+penaltyStars) ;
			// The level is recomputed from the reduced feedStars, and isRegressed is set only when
			// it came out lower.
			int newAllabexLevel = getLevel() ;
			allabex_level = newAllabexLevel ;
			allabex_level_room = allabex_level ;
			print("allabex_level:"+prevAllabexLevel +"->"+newAllabexLevel) ;
			if(prevAllabexLevel > newAllabexLevel){
				isRegressed = true ;
			}
		}
	}
	
	private void setPenaltyApplied(int val){
		penaltyApplied = val ;
		EPlayerPrefs.SetInt("DF_PENALTY_APPLIED",penaltyApplied) ;
		EPlayerPrefs.Save() ;
	}



#region AttendanceSequel
	
	/// <summary>
	/// The next streak window opens attendanceMaxMinutes from now and is stored as a Unix timestamp
	/// under DF_NEXT_ATTENDANCE_DATE.
	/// </summary>
	private void updateNextAttendanceTime(){
		print("updateNextAttendanceTime") ;
		nextAttendanceTime = getNow().AddMinutes(attendanceMaxMinutes) ;
		print(getNow()) ;
		print("new next:"+nextAttendanceTime) ;
		PlayerPrefsX.SetLong("DF_NEXT_ATTENDANCE_DATE",System.Convert.ToInt64(BRANELORSysUtil.DateTimeToUnixTime(nextAttendanceTime))) ;
		print("t1:"+System.Convert.ToInt64(BRANELORSysUtil.DateTimeToUnixTime(nextAttendanceTime)));		
		PlayerPrefs.Save() ;
	}
	
	
	private void restorePlayerData(){
		print("restorePlayerData") ;
		print("attendanceSequel.val"+attendanceSequel.val) ;
		double t = System.Convert.ToDouble(PlayerPrefsX.GetLong("DF_NEXT_ATTENDANCE_DATE",0)) ;
		print("t:"+t) ;
		// A stored 0 means no window yet and maps to DateTime.MinValue, so the first
		// handleAttendance call resets the streak to 1.
		nextAttendanceTime = t==0?System.DateTime.MinValue:BRANELORSysUtil.UnixTimeStampToDateTime(t) ;
		print("nextAttendanceTime:"+nextAttendanceTime) ;
		star = EPlayerPrefs.GetInt("DF_STAR",0) ;
		feedStars = EPlayerPrefs.GetInt("DF_FEED_STARS",0) ;
		// Defaulting to today gives a first launch a delta under one day, so checkRegression takes
		// no penalty.
		lastFeedDateStr = EPlayerPrefs.GetString("DF_LAST_FEED_DATE",BRANELORSysUtil.todayStr()) ;
		lastShareDateStr = EPlayerPrefs.GetString("DF_LAST_SHARE_DATE","1970-1-1") ;
		
		penaltyApplied = EPlayerPrefs.GetInt("DF_PENALTY_APPLIED",0) ;
		
		// Must follow loading lastShareDateStr, which it compares with today.
		restoreTodayStarCollectBySharing() ;
		allabex_level = getLevel() ;
		allabex_level_room = allabex_level ;
	}

	
	
	private void setStar(int val){
		EPlayerPrefs.SetInt("DF_STAR",val) ;
		EPlayerPrefs.Save() ;
	}
	
	private int getSafeLevel(){
		// With thresholds 0, 10, 30: feedStars 15 matches i = 1 and gives level 2, while feedStars
		// 35 matches no range and falls through to level 3, or 4 when the full level is unlocked.
		for(int i=0;i<starLevels.Count-1;i++){
			if((int)feedStars >= starLevels[i] && (int)feedStars < starLevels[i+1]){
				return i + 1 ;
			}
		}
		
		// isFullLevelUnlocked reads allabex_level through isLastLevel, so it must equal Count before
		// the check below.
		allabex_level = starLevels.Count ;

		if(isFullLevelUnlocked()){
			print("isFullLevelUnlocked: true superbodhi") ;
			allabex_level = (starLevels.Count + 1) ;
			return starLevels.Count + 1;
		}

		print("isFullLevelUnlocked: false no superbodhi") ;
		allabex_level = starLevels.Count ;
		return starLevels.Count ;
	}
	
	private int getLevel(){
		int level = getSafeLevel() ;
		return level ;
	}
	
	/// <summary>
	/// Each fed coin spends one star from the balance and adds it to feedStars; the level itself is
	/// raised by isLevelUp, not here.
	/// </summary>
	public void OnFeedStar(){
		if((int)allabex_level > starLevels.Count){
			print("full level") ;
			AudioController.Play("");
			
		}else{
			addStar(-1) ;
			// The pre-increment updates feedStars before setFeedStar stores the same value under
			// DF_FEED_STARS.
			setFeedStar(++feedStars) ;
		}		
	}
	
	private void setLastFeedDate(){
		lastFeedDateStr = BRANELORSysUtil.todayStr() ;
		EPlayerPrefs.SetString("DF_LAST_FEED_DATE",lastFeedDateStr) ;
		EPlayerPrefs.Save() ;
	}
	
	
	private void setLastShareDate(string val){
		lastShareDateStr = val ;
		EPlayerPrefs.SetString("DF_LAST_SHARE_DATE",lastShareDateStr) ;
		EPlayerPrefs.Save() ;
	}

#endregion AttendanceSequel

	
	/// <summary>
	/// Finishing a feed restarts the regression clock from today and clears the penalty tally, so
	/// later penalties are counted fresh.
	/// </summary>
	void BD_StarCoinShooter_OnFeedStarCoinFinished ()
	{
		setLastFeedDate() ;
		setPenaltyApplied(0) ;	
	}
	
	
	private void setFeedStar(int val){
		feedStars = val ;
		EPlayerPrefs.SetInt("DF_FEED_STARS",val) ;
		EPlayerPrefs.Save() ;
	}
	
	/// <summary>
	/// addStar applies any delta without a bound; these two check against the current balance.
	/// </summary>
	public bool hasBugdet(){
		return star > 0 ;
	}
	
	public bool isPriceAffordable(int price){
		return star >= price ;
	}
	
	
	#region BD_StarCoinShooter_OnFeedStarCoin event handler

	private void BD_StarCoinShooter_OnFeedStarCoin ()
	{		
		OnFeedStar() ;
	}
	
	#endregion
	
	
	
	
	
	/// <summary>
	/// Raises allabex_level and fires OnLevelUp only when the feed stars now reach a higher level.
	/// </summary>
	public bool isLevelUp(){
		// prev is read before getLevel runs, because getLevel can itself overwrite allabex_level
		// when feedStars is past the last threshold.
		int prev = allabex_level ;
		if(prev < getLevel()){
			allabex_level = getLevel() ;
			allabex_level_room = allabex_level ;
			if(OnLevelUp != null){
				OnLevelUp() ;
			}
			
			return true ;
		}
		return false ;
	}

	// Use this for initialization
	void Start () {
	
	}	
	
	// Update is called once per frame
	void Update () {		
	}
	
	
	public IEnumerator doWelcome(){
		print("doWelcome") ;
		// This branch runs when shouldOpenWelcome returns true, which is only the first call.
		if(shouldOpenWelcome()){
			yield return StartCoroutine(coWelcome()) ;
		}
	}

	private bool shouldOpenWelcome(){
		if(!isWelcomOpen){
			isWelcomOpen = true ;
			return true;
		}
		return false;
	}
	
	
	
#region Attendance sequel
	
		
	/// <summary>
	/// True only from nextAttendanceTime up to attendanceMaxMinutes after it; with 1440 minutes, a
	/// visit 30 hours after the window opened falls outside and the streak resets instead.
	/// </summary>
	private bool isValidAttendanceSequel(){
		System.DateTime now = getNow() ;
		return  nextAttendanceTime <= now && nextAttendanceTime.AddMinutes(attendanceMaxMinutes) > now ;
	}
	
	
	/// <summary>
	/// Reached only after isValidAttendanceSequel failed, so true here means the window has already
	/// closed.
	/// </summary>
	private bool shouldResetAttendanceSequel(){
		System.DateTime now = getNow() ;
		return nextAttendanceTime <= now ;
	}

	#endregion


	/// <summary>
	/// Positive deltas go to WebviewManager.paypoint along with the balance before the change;
	/// spending, such as the -1 from OnFeedStar, is only saved and announced.
	/// </summary>
	public void addStar(int delta){
		string beforePayPoint = star.ToString();
		star += delta ;
		EPlayerPrefs.SetInt("DF_STAR",star) ;	
		EPlayerPrefs.Save() ;
		if(delta > 0){
			StartCoroutine(DrariTix.WebviewManager.instance.paypoint(delta,beforePayPoint)) ;
		}
		if(OnStarChanged != null){
			OnStarChanged() ;
		}
	}

	public void addStar(int delta,string desc){
		string beforePayPoint = star.ToString();
		star += delta ;
		EPlayerPrefs.SetInt("DF_STAR",star) ;	
		EPlayerPrefs.Save() ;
		if(delta > 0){
			StartCoroutine(DrariTix.WebviewManager.instance.paypoint(delta,beforePayPoint,desc)) ;
		}
		if(OnStarChanged != null){
			OnStarChanged() ;
		}
	}


	public void onSongFinished(){
		StartCoroutine(coOnSongMusicFinished()) ;
	}

	IEnumerator coOnSongFinished(){
		yield return null ;		
		BD_DailyQuestManager.instance.commitQuestAction(BD_DailyQuestManager.QUEST_TYPE.play_song,BD_VideoManager.instance.currentSongIndex) ;
		BD_AchievementManager.instance.commitAchievementAction(BD_AchievementManager.QUEST_TYPE.listen_to_song,BD_VideoManager.instance.currentSongIndex) ;
		int delta = 100 ;
		BD_SongFinshResultWindow win = BRANELORSysUtil.createUI<BD_SongFinshResultWindow>("panel song finished box") ;
		win.setDelta(delta,BD_VideoManager.instance.playMode+" : "+BD_VideoManager.instance.currentSongIndex) ;
		yield return StartCoroutine(win.GetComponent<UIMCSMessageBox>().show()) ;
		win.GetComponent<UIMCSMessageBox>().close() ;
	}
	
	/// <summary>
	/// Waits one frame, records the play for daily quests and achievements, then shows the result
	/// window with a 100-star delta until it is dismissed.
	/// </summary>
	IEnumerator coOnSongMusicFinished(){
		yield return null ;		
		BD_DailyQuestManager.instance.commitQuestAction(BD_DailyQuestManager.QUEST_TYPE.play_song,BD_VideoManager.instance.currentSongIndex) ;
		BD_AchievementManager.instance.commitAchievementAction(BD_AchievementManager.QUEST_TYPE.listen_to_song,BD_VideoManager.instance.currentSongIndex) ;
		int delta = 100 ;
		BD_SongFinshResultWindow win = BRANELORSysUtil.createUI<BD_SongFinshResultWindow>("panel song music finished box") ;
		win.setDelta(delta,BD_VideoManager.instance.playMode+" : "+BD_VideoManager.instance.currentSongIndex) ;
		yield return StartCoroutine(win.GetComponent<UIMCSMessageBox>().show()) ;
		win.GetComponent<UIMCSMessageBox>().close() ;
	}

	public void onShareFinished(){
		
		// Past today's sharing cap the player gets a limit message showing the maximum instead of
		// the reward window.
		if(canGetReward()){
			StartCoroutine(coShareFinished()) ;
		}else{
			StartCoroutine(coAlertCnatShare()) ;
		}
		
	}
	
	IEnumerator coAlertCnatShare(){
		UIMCSMessageBox box = GameUtil.createMessageBox(
			TextManager.GetText("SHARE_REWARD_STAR_LIMIT_TITLE")
			,TextManager.GetText("SHARE_REWARD_STAR_LIMIT_BODY").Replace("#MAX#",maxCollectableStarPerDayBySharing.ToString(AppConfig.kScoreFormat))
			,TextManager.GetText("OKAY")
			,null) ;
		yield return StartCoroutine(box.show()) ;
		box.close() ;
	}
	
	IEnumerator coShareFinished(){
		
		int delta = 200 ;
		BD_SongFinshResultWindow win = BRANELORSysUtil.createUI<BD_SongFinshResultWindow>("panel share finished box") ;
		win.setDelta(delta,"Share Wechat") ;
		yield return StartCoroutine(win.GetComponent<UIMCSMessageBox>().show()) ;
		win.GetComponent<UIMCSMessageBox>().close() ;
		// The 200 stars count toward today's sharing total only after the window closes.
		logStarCollected(delta) ;
	}
	
	IEnumerator coWelcome(){
		BDWelcomeMessageBox win = BRANELORSysUtil.createUI<BDWelcomeMessageBox>("panel welcome box") ;
		yield return StartCoroutine(win.show()) ;
		win.close() ;
	}
	
	public void BRANELORWechatManager_OnWechatShareSucceeded ()
	{
		BD_DailyQuestManager.instance.commitQuestAction(BD_DailyQuestManager.QUEST_TYPE.share,null) ;
		BD_AchievementManager.instance.commitAchievementAction(BD_AchievementManager.QUEST_TYPE.share_allabex_picture,null) ;
		onShareFinished() ;
	}
	
	/// <summary>
	/// The cap applies only when the last rewarded share was today; any other date counts as a
	/// fresh day.
	/// </summary>
	private bool canGetReward(){
		if(BRANELORSysUtil.todayStr().Equals(lastShareDateStr)){
			return todayStarCollectedBySharing < maxCollectableStarPerDayBySharing ;
		}else{
			return true ;
		}
	}
	
	/// <summary>
	/// On a new day the total restarts at delta and lastShareDateStr moves to today; sharing 200 on
	/// a fresh day stores 200, and a second share that day stores 400.
	/// </summary>
	private void logStarCollected(int delta){
		if(BRANELORSysUtil.todayStr().Equals(lastShareDateStr)){
			setTodayStarCollectedBySharing(todayStarCollectedBySharing + delta) ;
		}else{
			setTodayStarCollectedBySharing(delta) ;
			setLastShareDate(BRANELORSysUtil.todayStr()) ;
		}
	}
	
	private void setTodayStarCollectedBySharing(ObscuredInt val){
		todayStarCollectedBySharing = val ;
		EPlayerPrefs.SetInt("DF_TODAY_STAR",val) ;
		EPlayerPrefs.Save() ;
		print("DF_TODAY_STAR:"+EPlayerPrefs.GetInt("DF_TODAY_STAR")) ;
	}
	
	private void restoreTodayStarCollectBySharing(){
		print("restoreTodayStarCollectBySharing") ;
		print("todayStr()"+BRANELORSysUtil.todayStr()) ;
		print("lastShareDateStr:"+lastShareDateStr) ;
		if(BRANELORSysUtil.todayStr().Equals(lastShareDateStr)){
			todayStarCollectedBySharing = EPlayerPrefs.GetInt("DF_TODAY_STAR",0) ;
		}else{			
			// A total saved on an earlier day is overwritten with 0 in storage.
			setTodayStarCollectedBySharing(0) ;
		}	
	}
	

	private void increaseDailyAttendance(){
		attendanceSequel.val = attendanceSequel.val + 1;
		
		// After day 7 the streak wraps to 1; both paths move the next window forward and fire
		// OnAttendanceUpdated.
		if(attendanceSequel.val > 7){
			resetDailyAttendance() ;
		}else{
			updateNextAttendanceTime() ;
			if(OnAttendanceUpdated != null){
				OnAttendanceUpdated(attendanceSequel.val) ;
			}
		}
		
	}
	
	private void resetDailyAttendance(){
		attendanceSequel.val = 1;
		updateNextAttendanceTime() ;
		if(OnAttendanceUpdated != null){
			OnAttendanceUpdated(attendanceSequel.val) ;
		} 
	}

	public IEnumerator handleAttendance(){
		print("handleAttendance");
		if(isValidAttendanceSequel()){
			print("increase");
			increaseDailyAttendance() ;
		}else if(shouldResetAttendanceSequel()){
			print("reset");
			resetDailyAttendance() ;
		}else{
			print("no nothing");
		}
		
		yield return null; 
	}

	/// <summary>
	/// isLastLevel and isFullUp differ once the full level is unlocked: at Count + 1 only isFullUp
	/// stays true.
	/// </summary>
	public bool isLastLevel(){
		return allabex_level == starLevels.Count ;
	}
	
	public bool isFullUp(){
		return allabex_level >= starLevels.Count ;
	}

	/// <summary>
	/// Acts only at the last level with the rainbow achievement unlocked; when feedStars is past
	/// the last threshold, getLevel then yields Count + 1 and OnLevelUp fires because that exceeds
	/// the previous Count.
	/// </summary>
	public bool checkFullLevelUnlocked(){
		if(isFullLevelUnlocked()){
			int prev = allabex_level ;
			allabex_level = getLevel();

			allabex_level_room = allabex_level ;
			if(prev < getLevel()){
				if(OnLevelUp != null){
					OnLevelUp() ;
				}
			}
			return true ;
		}
		return false ;
	}

	public bool isFullLevelUnlocked(){
		return isLastLevel() &&  BD_AchievementManager.instance.isRainbowAllabexUnlocked() ;
	}
}
