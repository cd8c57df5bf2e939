/*
 * Sends one game's play statistics to a stats server as a single HTTP GET. A lazily created
 * singleton component survives scene loads, so the report coroutines started on it keep running.
 * reportGameResult gathers the local user's id and nickname, then runs coReportGameResult, which
 * builds the query string and waits for the request. A device GUID is also kept in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class StatManager : MonoBehaviour {

	/// <summary>
	/// PlayerPrefs key under which getGUID stores the device GUID.
	/// </summary>
	private static string guid_key = "_BRANELOR_GUID";
	/// <summary>
	/// Assigned only by the Instance getter, so a StatManager added to a scene by other means is
	/// not the one returned.
	/// </summary>
	private static StatManager instance;

	private static StatManager Instance{ 
		get{
			// The first access creates a new GameObject named StatManager and adds this component
			// to it; later accesses return that same component.
			if(instance==null){
				GameObject go = new GameObject("StatManager");
				instance = go.AddComponent(typeof(StatManager)) as StatManager;
			}
			return instance;
		}
	}

	/// <summary>
	/// Awake runs during AddComponent, so the new object is marked DontDestroyOnLoad before the
	/// getter returns.
	/// </summary>
	void Awake(){
		DontDestroyOnLoad(this);
	}
	
	public static StatManager GetInstance(){
		return Instance;
	}

	// Use this for initialization
	void Start () {
		// Prints a new random GUID on each start, separate from the one getGUID stores.
		print (System.Guid.NewGuid().ToString());
	}

	/// <summary>
	/// The first call generates a GUID, saves it to disk and reads it back; every later call,
	/// including after a restart, returns that same stored string.
	/// </summary>
	private string getGUID(){
		if (PlayerPrefs.HasKey(guid_key)) {
			return PlayerPrefs.GetString(guid_key).ToString();		
		} else {

			PlayerPrefs.SetString(guid_key, System.Guid.NewGuid().ToString());
			PlayerPrefs.Save();

			return PlayerPrefs.GetString (guid_key).ToString ();
		}
	}

    /// <summary>
    /// Must be run as a coroutine on this component, since it starts and waits for the inner
    /// coroutine through this MonoBehaviour's StartCoroutine. It needs
    /// KakaoManager.instance.localuser to hold user_id and nickname entries.
    /// </summary>
    public IEnumerator reportGameResult(int weapon, int score, int playtime, int star, int distance, int exp, int plane, int player_exp, int kill ,int thunder_strike_score_delta , int thunder_strike_cnt , int kill_score , float enemy_01_hp_avg , float enemy_02_hp_avg , float enemy_03_hp_avg , float enemy_04_hp_avg , float enemy_05_hp_avg , float enemy_06_hp_avg , float enemy_07_hp_avg , float enemy_08_hp_avg , float enemy_09_hp_avg , float enemy_10_hp_avg , int e_01_cnt , int e_02_cnt , int e_03_cnt , int e_04_cnt , int e_05_cnt , int e_06_cnt , int e_07_cnt , int e_08_cnt , int e_09_cnt , int e_10_cnt , float transport_01_hp_avg , float transport_02_hp_avg , float boss_01_hp_avg , float boss_02_hp_avg , int transport_01_cnt , int transport_02_cnt , int boss_01_cnt , int boss_02_cnt , int sonic_rush_1km , int sonic_rush_2km , int sonic_rush_item_cnt , int sonic_rush_1km_score_delta, int sonic_rush_2km_score_delta,int sonic_rush_item_score_delta, int level_progress, float damage_total_by_player , float damage_total_by_pet , int active_pet , int active_character , int active_pet_level , int item_powerup_cnt , int item_powerup_score_delta , int item_star_cnt , int item_star_delta , int item_exp_cnt , int item_exp_delta , int item_hp_cnt , int item_hp_delta, int total_game_time, int total_round_cnt,int coins,int bills) {

        yield return StartCoroutine(coReportGameResult(weapon, score, playtime,
            KakaoManager.instance.localuser["user_id"].ToString(),
            WWW.EscapeURL(BRANELORSysUtil.encodeUnicodeStringU(KakaoManager.instance.localuser["nickname"].ToString())),
            star, distance, exp, plane, player_exp, kill, thunder_strike_score_delta, thunder_strike_cnt, kill_score, enemy_01_hp_avg, enemy_02_hp_avg, enemy_03_hp_avg, enemy_04_hp_avg, enemy_05_hp_avg, enemy_06_hp_avg, enemy_07_hp_avg, enemy_08_hp_avg, enemy_09_hp_avg, enemy_10_hp_avg, e_01_cnt, e_02_cnt, e_03_cnt, e_04_cnt, e_05_cnt, e_06_cnt, e_07_cnt, e_08_cnt, e_09_cnt, e_10_cnt, transport_01_hp_avg, transport_02_hp_avg, boss_01_hp_avg, boss_02_hp_avg, transport_01_cnt, transport_02_cnt, boss_01_cnt, boss_02_cnt, sonic_rush_1km, sonic_rush_2km, sonic_rush_item_cnt, sonic_rush_1km_score_delta, sonic_rush_2km_score_delta, sonic_rush_item_score_delta, level_progress, damage_total_by_player, damage_total_by_pet, active_pet, active_character, active_pet_level, item_powerup_cnt, item_powerup_score_delta, item_star_cnt, item_star_delta, item_exp_cnt, item_exp_delta, item_hp_cnt, item_hp_delta, total_game_time, total_round_cnt, coins, bills));
	}

    private IEnumerator coReportGameResult(int weapon, int score, int playtime, string user, string user_name, int star, int distance, int exp, int plane, int player_exp, int kill, int thunder_strike_score_delta, int thunder_strike_cnt, int kill_score, float enemy_01_hp_avg, float enemy_02_hp_avg, float enemy_03_hp_avg, float enemy_04_hp_avg, float enemy_05_hp_avg, float enemy_06_hp_avg, float enemy_07_hp_avg, float enemy_08_hp_avg, float enemy_09_hp_avg, float enemy_10_hp_avg, int e_01_cnt, int e_02_cnt, int e_03_cnt, int e_04_cnt, int e_05_cnt, int e_06_cnt, int e_07_cnt, int e_08_cnt, int e_09_cnt, int e_10_cnt, float transport_01_hp_avg, float transport_02_hp_avg, float boss_01_hp_avg, float boss_02_hp_avg, int transport_01_cnt, int transport_02_cnt, int boss_01_cnt, int boss_02_cnt, int sonic_rush_1km, int sonic_rush_2km, int sonic_rush_item_cnt, int sonic_rush_1km_score_delta, int sonic_rush_2km_score_delta, int sonic_rush_item_score_delta, int level_progress, float damage_total_by_player, float damage_total_by_pet, int active_pet, int active_character, int active_pet_level, int item_powerup_cnt, int item_powerup_score_delta, int item_star_cnt, int item_star_delta, int item_exp_cnt, int item_exp_delta, int item_hp_cnt, int item_hp_delta, int total_game_time, int total_round_cnt,int coins,int bills)
    {
		// The nickname is sent only when the GM flag is set; otherwise user_name goes out empty.
		if (!GameProgressManager.GetInstance ().isGM) {
			user_name = string.Empty;
		}
        string cmd = "stat";
        // The host comes from the server utility and the path and appid from AppConfig. Each
        // statistic is appended as name=value with no further escaping, so only user_name is
        // escaped. The client version is included so the server can tell builds apart.
        string url = "http://" + BRANELORServerUtil.instance.get_url_playstat_server()
                    + "/" + AppConfig.IXVOVAN_URL_GS_LOG + "?appid=" + AppConfig.FBLB_APPID
                    + "&cmd=" + cmd
                    + "&user=" + user
                    + "&user_name=" + user_name
                    + "&playtime=" + playtime
                    + "&score=" + score
                    + "&weapon=" + weapon
                    + "&star=" + star
                    + "&distance=" + distance
                    + "&exp=" + exp
                    + "&plane=" + plane
                    + "&player_exp=" + player_exp
                    + "&kill=" + kill
                    + "&version=" + OS_ClientVersion.instance.ClientVersion
                    + "&thunder_strike_score_delta=" + thunder_strike_score_delta
                    + "&thunder_strike_cnt=" + thunder_strike_cnt
                    + "&kill_score=" + kill_score
                    + "&enemy_01_hp_avg=" + enemy_01_hp_avg
                    + "&enemy_02_hp_avg=" + enemy_02_hp_avg
                    + "&enemy_03_hp_avg=" + enemy_03_hp_avg
                    + "&enemy_04_hp_avg=" + enemy_04_hp_avg
                    + "&enemy_05_hp_avg=" + enemy_05_hp_avg
                    + "&enemy_06_hp_avg=" + enemy_06_hp_avg
                    + "&enemy_07_hp_avg=" + enemy_07_hp_avg
                    + "&enemy_08_hp_avg=" + enemy_08_hp_avg
                    + "&enemy_09_hp_avg=" + enemy_09_hp_avg
                    + "&enemy_10_hp_avg=" + enemy_10_hp_avg
                    + "&e_01_cnt=" + e_01_cnt
                    + "&e_02_cnt=" + e_02_cnt
                    + "&e_03_cnt=" + e_03_cnt
                    + "&e_04_cnt=" + e_04_cnt
                    + "&e_05_cnt=" + e_05_cnt
                    + "&e_06_cnt=" + e_06_cnt
                    + "&e_07_cnt=" + e_07_cnt
                    + "&e_08_cnt=" + e_08_cnt
                    + "&e_09_cnt=" + e_09_cnt
                    + "&e_10_cnt=" + e_10_cnt
                    + "&transport_01_hp_avg=" + transport_01_hp_avg
                    + "&transport_02_hp_avg=" + transport_02_hp_avg
                    + "&boss_01_hp_avg=" + boss_01_hp_avg
                    + "&boss_02_hp_avg=" + boss_02_hp_avg
                    + "&transport_01_cnt=" + transport_01_cnt
                    + "&transport_02_cnt=" + transport_02_cnt
                    + "&boss_01_cnt=" + boss_01_cnt
                    + "&boss_02_cnt=" + boss_02_cnt
                    + "&sonic_rush_1km=" + sonic_rush_1km 
                    + "&sonic_rush_2km=" + sonic_rush_2km 
                    + "&sonic_rush_item_cnt=" + sonic_rush_item_cnt 
                    + "&sonic_rush_1km_score_delta=" + sonic_rush_1km_score_delta
                    + "&sonic_rush_2km_score_delta=" + sonic_rush_2km_score_delta
                    + "&sonic_rush_item_score_delta=" + sonic_rush_item_score_delta
                    + "&level_progress=" + level_progress 
                    + "&damage_total_by_player=" + damage_total_by_player 
                    + "&damage_total_by_pet=" + damage_total_by_pet 
                    + "&active_pet=" + active_pet 
                    + "&active_character=" + active_character 
                    + "&active_pet_level=" + active_pet_level 
                    + "&item_powerup_cnt=" + item_powerup_cnt 
                    + "&item_powerup_score_delta=" + item_powerup_score_delta 
                    + "&item_star_cnt=" + item_star_cnt 
                    + "&item_star_delta=" + item_star_delta 
                    + "&item_exp_cnt=" + item_exp_cnt 
                    + "&item_exp_delta=" + item_exp_delta 
                    + "&item_hp_cnt=" + item_hp_cnt 
                    + "&item_hp_delta=" + item_hp_delta
                    + "&total_game_time=" + total_game_time
                    + "&total_round_cnt=" + total_round_cnt
                    + "&coins=" + coins
                    + "&bills=" + bills
            ;
		// The full request URL is printed only in sandbox configuration.
		if (AppConfig.isSandBox) {
            print("playlog:"+url);
		}
        // A WWW built from only a URL issues a GET, and yielding it suspends the coroutine until
        // the request finishes.
        WWW www = new WWW(url);
        yield return www;
        // The response is never read. Success and failure both simply end the coroutine, and the
        // caller gets no result either way.
        if (www.error != null)
        {
            yield break;
        }
    }
}
