/*
 * Shows a versus opponent's profile and a rough strength comparison, fetching the opponent from
 * the server either by uid or through a paid peek. Both request paths show a loading indicator
 * while waiting, decode the JSON reply, and pass it to the progress manager and the team manager.
 * They then fill the labels from getOppenetRetrievedInfo. That method compares the player's own
 * team in OS_TeamManager with the opponent teams table, so my_team must be filled before it runs.
 * Start must run before any request, because both paths read the price it caches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DorroRix;
using SimpleJson;

public class OS_VSOpponentPanel : MonoBehaviour {
	
	public OS_PlayerProfilePanel	playerProfilePanel;
	public UIMCS_TimedUpgradePriceBtn         	btnPeek;
	/// <summary>
	/// Cached in Start from the first entry of vsSearchPrices; the peek request sends its pr_id,
	/// and the budget check reads its money type and price.
	/// </summary>
	private OS_PR_Price             searchPrice;
	
	public UILabel			lblLevel;
	public UILabel 			lblUnitCnt;
	public UILabel			lblWinRate;
	public UILabel			lblEstimatePower;
	
	/// <summary>
	/// Set only after the opponent has been synced into OS_TeamManager; Start resets it, and no
	/// shown code sets it back to false after a later failed request.
	/// </summary>
	public bool						isOpponentReady;
	
	// Use this for initialization
	void Start () {
		isOpponentReady = false;
		searchPrice = OS_Products.instance.vsSearchPrices[0];
		// The button starts with the first-time caption and switches to the repeat caption after a
		// successful lookup that shows results.
		btnPeek.setPrice(searchPrice.buy_money_type, searchPrice.buy_price, TextManager.GetText("PICK_VS_FIRST_TIME"),string.Empty);
	}
	
	public void retrieve_targeted_opponent( string target_uid )
	{
		StartCoroutine(coRetrieveVSInfo( target_uid, true ));	
	}
	
	/// <summary>
	/// showResult gates only the profile, the level and the button caption; the unit, win-rate and
	/// estimate labels are filled on every successful reply. A failed request leaves the panel and
	/// isOpponentReady unchanged.
	/// </summary>
	public IEnumerator coRetrieveVSInfo( string target_uid, bool showResult ){

		MCSWWW www = new MCSWWW( BRANELORServerUtil.instance.getURL_retrieve_vs_opponent( target_uid ) );
		
		KKHomeTools.setLoading(true);		
		yield return StartCoroutine( BRANELORServerUtil.instance.coRequestWWW( www ) );		
		KKHomeTools.setLoading(false);

		if( www.wwwStatus == MCSWWW.WWW_STATUS.ok )
		{
			var r = (Hashtable)DorroRix.MiniJSON.jsonDecode(www.www.text);
			GameProgressManager.GetInstance().syncResult(r);
			var teams = r["vs_teams"]  as Hashtable;
			var user = teams["user"] as Hashtable;
			var commanders = teams["commanders"] as ArrayList;
			var units = teams["units"]  as ArrayList;
			
			if( showResult )
			{
				
				playerProfilePanel.setProfile( 
				                      user["uid"].ToString(),
				                      BRANELORCryptography.Decrypt( user["name"].ToString() ),
				                      BRANELORCryptography.Decrypt( user["profile_url"].ToString() )	);
				
				// reputation_score is treated as experience and converted into a level plus the
				// progress value within that level.
				float userExp = float.Parse(user["reputation_score"].ToString());
				playerProfilePanel.setLevel( OS_Player.instance.getPlayerLevelByExp(userExp),
			                            OS_Player.instance.getPlayerLevelPerValByExp(userExp));          
				btnPeek.setPrice(searchPrice.buy_money_type, searchPrice.buy_price,TextManager.GetText("PICK_VS_MORE"),string.Empty);		
				lblLevel.text = string.Empty;
			}
			
			// The opponent is synced before the comparison is built, so the team manager holds the
			// new opponent while the labels are filled.
			OS_TeamManager.instance.syncOpponent( teams );
			isOpponentReady = true;
			
			OS_VsOppenentReterievedInfo opponent_info = getOppenetRetrievedInfo(teams);
			
			lblLevel.text = string.Empty;
			lblUnitCnt.text = opponent_info.unitCount.ToString();
			lblWinRate.text = string.Format(TextManager.GetText("WIN_RATE_TITLE"), opponent_info.totalBattleCount, opponent_info.winBattleCount);
			
			// A positive estimation means the player's average level is above the opponent's. For
			// example, mine 5.0 and theirs 3.0 give 2.0, which fails > 3.0 but passes > 1.5, so G2
			// is shown; -2.0 lands in L2, and exactly 0 counts as G1.
			if( opponent_info.estimation > 3.0f )
			{
				lblEstimatePower.text = TextManager.GetText("VS_ESTIMATION_TITLE_ME_G3");
			}
			else if( opponent_info.estimation > 1.5f)
			{
				lblEstimatePower.text = TextManager.GetText("VS_ESTIMATION_TITLE_ME_G2");
			}
			else if( opponent_info.estimation >= 0.0f)
			{	
				lblEstimatePower.text = TextManager.GetText("VS_ESTIMATION_TITLE_ME_G1");
			}
			else if( opponent_info.estimation > -1.5f)
			{
				lblEstimatePower.text = TextManager.GetText("VS_ESTIMATION_TITLE_ME_L1");
			}
			else if( opponent_info.estimation > -3.0f)
			{
				lblEstimatePower.text = TextManager.GetText("VS_ESTIMATION_TITLE_ME_L2");
			}
			else 
			{
				lblEstimatePower.text = TextManager.GetText("VS_ESTIMATION_TITLE_ME_L3");
			}
			
		}
				
	}
	
	public void onClickRetrieveVSInfo()
	{
		// StartCoroutine runs the coroutine up to its first yield, so isRevenge is cleared right
		// after the request is sent, before the reply arrives.
		StartCoroutine(coOnClickRetrieveVSInfo( true ));
		OS_TeamManager.instance.isRevenge = false;
	}

	
	/// <summary>
	/// showResult doubles as the charge flag. When true, the peek is checked against the local
	/// budget, sent with charge set, and the panel is updated afterwards. When false, the request
	/// goes out without charge and only syncs the opponent, touching no labels.
	/// </summary>
	public IEnumerator coOnClickRetrieveVSInfo( bool showResult ){		
		
		bool charge = showResult;

		
		if( charge )
		{
			// The budget is checked on the client before any request, so a peek the player cannot
			// afford never reaches the server.
			if( KKHomeManager.instance.hasEnoughBudget(searchPrice.buy_price, BRANELORSysUtil.ToPriceType(searchPrice.buy_money_type)) )
			{
				
				MCSWWW www = new MCSWWW( BRANELORServerUtil.instance.getURL_peek_vs_opponent ( searchPrice.pr_id, charge ));
				
				KKHomeTools.setLoading(true);
				
				yield return StartCoroutine( BRANELORServerUtil.instance.coRequestWWW( www ) );
				
				KKHomeTools.setLoading(false);
				
				if( www.wwwStatus == MCSWWW.WWW_STATUS.ok )
				{
					var r = (Hashtable)DorroRix.MiniJSON.jsonDecode(www.www.text);
					GameProgressManager.GetInstance().syncResult(r);
					var teams = r["vs_teams"]  as Hashtable;
					var user = teams["user"] as Hashtable;
					var commanders = teams["commanders"] as ArrayList;
					var units = teams["units"]  as ArrayList;
					
					OS_TeamManager.instance.syncOpponent( teams );
					isOpponentReady = true;
					
					if( showResult )
					{
						playerProfilePanel.setProfile( 
						                      user["uid"].ToString(),
						                      BRANELORCryptography.Decrypt( user["name"].ToString() ),
						                      BRANELORCryptography.Decrypt( user["profile_url"].ToString() ));
						
						float userExp = float.Parse(user["reputation_score"].ToString());
						playerProfilePanel.setLevel(  OS_Player.instance.getPlayerLevelByExp(userExp),
					                            OS_Player.instance.getPlayerLevelPerValByExp(userExp)); 		
						btnPeek.setPrice(searchPrice.buy_money_type, searchPrice.buy_price,TextManager.GetText("PICK_VS_MORE"),string.Empty);

						OS_VsOppenentReterievedInfo opponent_info = getOppenetRetrievedInfo(teams);
						
						lblLevel.text = string.Empty;
						lblUnitCnt.text = opponent_info.unitCount.ToString();
						lblWinRate.text = string.Format(TextManager.GetText("WIN_RATE_TITLE"), opponent_info.totalBattleCount, opponent_info.winBattleCount);
						
						if( opponent_info.estimation > 3.0f )
						{
							lblEstimatePower.text = TextManager.GetText("VS_ESTIMATION_TITLE_ME_G3");
						}
						else if( opponent_info.estimation > 1.5f)
						{
							lblEstimatePower.text = TextManager.GetText("VS_ESTIMATION_TITLE_ME_G2");
						}
						else if( opponent_info.estimation >= 0.0f)
						{	
							lblEstimatePower.text = TextManager.GetText("VS_ESTIMATION_TITLE_ME_G1");
						}
						else if( opponent_info.estimation > -1.5f)
						{
							lblEstimatePower.text = TextManager.GetText("VS_ESTIMATION_TITLE_ME_L1");
						}
						else if( opponent_info.estimation > -3.0f)
						{
							lblEstimatePower.text = TextManager.GetText("VS_ESTIMATION_TITLE_ME_L2");
						}
						else 
						{
							lblEstimatePower.text = TextManager.GetText("VS_ESTIMATION_TITLE_ME_L3");
						}
					}
				}
			}else{
				// When the budget is short, the player is asked whether to open the shop for that
				// currency; the box result is read after show() finishes and before close().
				UIMCSMessageBox box = KKHomeTools.createMsgBox( 
				                       KKHomeManager.instance.notEnoughBudgetTitle( BRANELORSysUtil.ToPriceType(searchPrice.buy_money_type) ),
				                       KKHomeManager.instance.notEnoughBudgetConfirmMessage( BRANELORSysUtil.ToPriceType(searchPrice.buy_money_type) ),
				                       TextManager.GetText("YES"),
				                       TextManager.GetText("NO") );
				
				yield return StartCoroutine( box.show() );
				var b = box.dialogResult;
				box.close();
				
				if( b == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.RESULT_YES )
				{
					KKHomeManager.instance.openBudgetShop( BRANELORSysUtil.ToPriceType(searchPrice.buy_money_type) );
				}
			}
		}else{
			MCSWWW www = new MCSWWW( BRANELORServerUtil.instance.getURL_peek_vs_opponent ( searchPrice.pr_id, charge ));
			
			KKHomeTools.setLoading(true);
			
			yield return StartCoroutine( BRANELORServerUtil.instance.coRequestWWW( www ) );
			
			KKHomeTools.setLoading(false);
			
			if( www.wwwStatus == MCSWWW.WWW_STATUS.ok )
			{
				var r = (Hashtable)DorroRix.MiniJSON.jsonDecode(www.www.text);
				GameProgressManager.GetInstance().syncResult(r);
				var teams = r["vs_teams"]  as Hashtable;
				var user = teams["user"] as Hashtable;
				var commanders = teams["commanders"] as ArrayList;
				var units = teams["units"]  as ArrayList;
				
				OS_TeamManager.instance.syncOpponent( teams );
				isOpponentReady = true;
			}			
		}
	}	
	
	/// <summary>
	/// Builds a weighted average level for each side. Each commander counts as one member weighted
	/// by special_level; each unit entry adds unit_count members, each weighted by the overall
	/// level of its five stat levels. For example, one commander at 4 plus 2 units at overall 1
	/// gives (4 + 2) / 3 = 2.0.
	/// </summary>
	public OS_VsOppenentReterievedInfo getOppenetRetrievedInfo( Hashtable teams )
	{
		var user = teams["user"] as Hashtable;
		var commanders = teams["commanders"] as ArrayList;
		var units = teams["units"]  as ArrayList;
		
		int opponent_total_unit_cnt = 0;
		float opponent_average_overall = 0.0f;
		
		for( int i=0; i<commanders.Count; i++ )
		{
			var commander = commanders[i] as Hashtable;			
			// special_level is read through an as string cast, so the JSON value must be a string
			// here, unlike the unit fields, which go through ToString.
			opponent_average_overall += float.Parse( commander["special_level"] as string );
			opponent_total_unit_cnt++;
		}
		
		for( int i=0; i<units.Count; i++ )
		{
			var unit = units[i] as Hashtable;
			
			int cnt =  int.Parse( unit["unit_count"].ToString() );
			print( "unit:" +  unit["unit_id"].ToString() + "/" + cnt);
			
			opponent_total_unit_cnt += cnt;
			
			OS_UnitLevel ul = new OS_UnitLevel();
			ul.aAttackPowerLevel = int.Parse( unit["level_attack_power"].ToString() );
			ul.aMovingSpeedLevel = int.Parse( unit["level_moving_speed"].ToString() );
			ul.aDeffenseLevel = int.Parse( unit["level_defense"].ToString() );
			ul.aAttackRangeLevel = int.Parse( unit["level_attack_range"].ToString() );
			ul.aFireSpeedLevel = int.Parse( unit["level_fire_speed"].ToString() );			
			
			opponent_average_overall += OS_GameUtil.getOverallLevel(ul) * cnt;

		}
		
		print("average_overall"+opponent_average_overall);
		// With no commanders and no units, this is 0 / 0 in float, giving NaN; every estimation
		// comparison then fails and the panel shows the L3 text.
		opponent_average_overall /= opponent_total_unit_cnt;
		print("opponent average overall"+opponent_average_overall);
		
		OS_VsOppenentReterievedInfo result = new OS_VsOppenentReterievedInfo();
		
		float my_total_override_num = 0.0f;
		int my_total_unit_cnt = 0;
		foreach( OS_TeamMemberCommander c in OS_TeamManager.instance.my_team.commanders )
		{
			print("com"+c.commander_id+" /"+ c.special_level);
			my_total_override_num += c.special_level;
			my_total_unit_cnt++;
		}
		foreach( OS_TeamMemberUnit u in OS_TeamManager.instance.my_team.units )
		{
			my_total_override_num += OS_GameUtil.getOverallLevel(u.level) * u.count;
			my_total_unit_cnt += u.count;
		}		
		
		print("my_average_overall"+my_total_override_num);
		// The same weighted average is taken over the player's own my_team commanders and units.
		my_total_override_num /= my_total_unit_cnt;
		print("my_average_overall"+my_total_override_num);
		
		result.unitCount = opponent_total_unit_cnt;
		// Both counts pass through an as string cast, so the JSON values must be strings for
		// int.Parse to receive them.
		result.winBattleCount = int.Parse(user["win_cnt"] as string);
		result.totalBattleCount = int.Parse(user["total_battle_cnt"] as string);
		result.estimation = my_total_override_num - opponent_average_overall;
		
		return result;
	}
}
