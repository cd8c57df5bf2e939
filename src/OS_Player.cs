/*
 * Tracks the player's experience and level against the exp thresholds in OS_PlayerLevelDB. It
 * recomputes the level bounds when player data is updated and adds exp from achievement events.
 * Level n covers exps[n-1] up to exps[n]. Reaching next_exp recomputes the level, calls fullGauge
 * on the commander and, outside the tutorial, raises OnPlayerLevelUp.
 */
using UnityEngine;
using System;

public class OS_Player : MonoBehaviour {

    public static Action<OS_Player> OnPlayerLevelUp;
    public static Action<OS_Player> OnPlayerLevelChanged;

	public string uid;
	public string name;
	public string profile_url;
	
	public float exp;
	public int level;
	
	private OS_PlayerLevelDB db;
	
	public float next_exp;
	public float start_exp;
	
	public static OS_Player instance;
	
    void OnEnable()
    {
        OS_GameAchievementManager.OnExpAquired += onExpAcquired;
        OS_PlayerData.OnPlayerDataUpdated += HandleOnPlayerDataUpdated;
    }

    void HandleOnPlayerDataUpdated()
    {
        db = OS_PlayerLevelDB.instance;
        exp = OS_PlayerData.instance.playerLevel.exp;
        resetLevelUp();
    }

    void OnDisable()
    {
        OS_GameAchievementManager.OnExpAquired -= onExpAcquired;
        OS_PlayerData.OnPlayerDataUpdated -= HandleOnPlayerDataUpdated;
    }
    void Awake()
    {
        instance = this;	
    }
	
	void Start () {
		db = OS_PlayerLevelDB.instance;
        exp = OS_PlayerData.instance.playerLevel.exp;
	}
	
	public float getNormalizedLevelVal() {
		// Gives the fraction of the current level completed; for example, start 100, next 300 and
		// exp 150 give 0.25.
		return (exp - start_exp) / (next_exp  - start_exp);
	}
	
	private int getPlayerLevel() {
		// With exps {0,100,300}, exp 150 falls in the second pair and gives level 2; exp at or
		// above 300 gives level 3, and exp below exps[0] falls back to 1.
		for(int i=0; i<db.exps.Length - 1; i++) {
			if(exp >= db.exps[i] && exp < db.exps[i + 1]) {
				return i + 1;
			}
		}
		
		if(exp >= db.exps[db.exps.Length - 1]) {
			return db.exps.Length;
		}
		
		return 1;
	}
	
	private void resetLevelUp() {
		level = getPlayerLevel();				
        if (!isFullLevelUp())
        {
            next_exp = db.exps[level];
            start_exp = db.exps[level - 1];
        }

        if (OnPlayerLevelChanged != null) OnPlayerLevelChanged(this);
	}
	
	public bool isFullLevelUp() {
		return level >= db.levelMax;
	}
	
	public bool isFullLevelUp(int lv) {
		return lv >= db.levelMax;
	}
	
	private void onExpAcquired(float exp_delta) {
		exp = exp + exp_delta;
		
		// next_exp is set only by resetLevelUp, which runs when player data is updated or a level
		// boundary is crossed.
		if(!isFullLevelUp() && exp >= next_exp) {
			resetLevelUp();		
			
			if(OS_ForcesController.instance.commander != null) {
				OS_ForcesController.instance.commander.fullGauge();
			}
			
			// In the tutorial the level-up and level-change events are not raised, though the
			// gauge is still filled.
			if(OnPlayerLevelUp != null && !OS_GameUtil.isTutorial()) OnPlayerLevelUp(this); 
		}
		
		if(!isFullLevelUp() && OnPlayerLevelChanged != null && !OS_GameUtil.isTutorial()) OnPlayerLevelChanged(this);
	}
	
	/**
	 * 주어진 exp 에 따라 플레이어의 레벨과 나머지 경험치를 반환함.
	*/
	public float getPlayerLevelPerValByExp(float user_exp) {
		int plv = getPlayerLevelByExp(user_exp);
		// Returns 1 at or beyond levelMax instead of a fraction.
		if(!isFullLevelUp(plv)) {
			float max = db.exps[plv];
			float _min = db.exps[plv - 1];
			return (user_exp - _min) / (max - _min);
		}
		return 1f;
	}
	
	/**
	 * 주어진 exp 에 따른 레벨을 반환
	*/
	public int getPlayerLevelByExp(float user_exp) {
		for(int i=0; i<db.exps.Length - 1; i++) {
			if(user_exp >= db.exps[i] && user_exp < db.exps[i + 1]) {
				return i + 1;
			}
		}
		
		if(user_exp >= db.exps[db.exps.Length - 1]) {
			return db.exps.Length;
		}
		
		return 1;
	}	
}
