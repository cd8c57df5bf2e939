/*
 * Runs one battle scene from setup to result. Awake and Start load the level additively, spawn
 * either the player's commander or both VS teams, then raise OnLoadLevelFinished and
 * OnGameStarted. During play, static events from the spawn, force, pickup and mode controllers are
 * subscribed in OnEnable and routed into checkGameOver, which watches enemy and ally losses and
 * sets IsGameOver before it starts exactly one end coroutine. Survival and run modes end only
 * through their own controllers' game-over events. Each end coroutine resets the speed to 1x,
 * shows a result panel, totals skill bonuses, submits a result object through GameResultReporter
 * and passes it to KKHomeManager; the pause menu and the speed toggle share Time.timeScale with
 * these sequences.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Scene controller reached through the static instance; Awake overwrites that field, so other
/// classes always see the most recently awakened controller.
/// </summary>
public class OS_GameController : UIMCSBaseWin {
	public static OS_GameController instance;

	/// <summary>
	/// Raised by the ControlTargetPosition setter; the value passes through a Vector2 field, so
	/// subscribers always receive z as 0.
	/// </summary>
	public static event System.Action<UnityEngine.Vector3> OnControlTargetPositionUpdated;
	public static event System.Action<UnityEngine.Transform> OnControlAttackTargetUpdated;
	public static event System.Action<OS_Commander> OnNewCommanderElected;
	public static event System.Action OnLoadLevelFinished;
	/// <summary>
	/// OnGameStarted and OnMissionFailed are plain static delegate fields rather than events, so
	/// any class may assign or invoke them; the other members here can only be subscribed to from
	/// outside.
	/// </summary>
	public static System.Action OnGameStarted;
	public static event System.Action OnGameEnded;
	public static System.Action OnMissionFailed;
	/// <summary>
	/// OnScoreWillSubmit and OnScoreDidSubmit bracket each result submission: the first fires
	/// before the skill bonuses are summed, the second after GameResultReporter has finished
	/// sending and its object has been destroyed.
	/// </summary>
	public static event System.Action OnScoreWillSubmit;
	public static event System.Action OnScoreDidSubmit;

	public Transform enemyContainer;
	public Transform alliesContainer;
	public Transform pickupContainer;
	public Transform breakablesContainer;
	public Transform propContainer;
	public Camera gameMainCam;
	public Camera gameGUICam;
	/// <summary>
	/// Accumulates scaled delta time in Update, so it stands still while the pause menu holds
	/// timeScale at 0 and grows 1.5 or 2 times faster at the higher speeds. Clear, run and survival
	/// results report it, and getClearRank compares it with the level estimate.
	/// </summary>
	public float playTime;	
	public HUDText hudText;
	public Color hudTextColor;

	/// <summary>
	/// Both are created in Start only in VS mode. Totals are recorded once both teams exist, and
	/// remaining values are filled by updateVSPlayers when the match ends, so the VS result helpers
	/// need both objects set.
	/// </summary>
	public OS_VSPlayer challenger;
	public OS_VSPlayer challengee;

	public OS_UI_PanelHelpUserInfoHUD pnlHelpUserInfoHud;

	/// <summary>
	/// Start overwrites this from OS_TeamManager, so the inspector value has no effect once Start
	/// has run.
	/// </summary>
	public bool isVSMode = false;
	public OS_UICommanderIcon requestCommanderPanelIcon;

	/// <summary>
	/// Limits createRequestCommander to one spawn per controller, however many times it is called.
	/// </summary>
	private bool requestCommanderSpawned = false;

	/// <summary>
	/// Set by coCreateMyTeam and coCreate2PTeam to the first commander in each team list; outside
	/// VS mode they stay null.
	/// </summary>
	[HideInInspector] public OS_Commander	commander_leader_1p;
	[HideInInspector] public OS_Commander	commander_leader_2p;
	/// <summary>
	/// Guard shared by checkGameOver, onForceRemoved and the survival/run handlers. It is set true
	/// before an end coroutine starts, so later deaths or removals cannot start a second end
	/// sequence.
	/// </summary>
	public bool IsGameOver 	{ get; set; }

	/// <summary>
	/// The back button opens the pause menu through the same coroutine as the pause button.
	/// </summary>
	protected override void HandleOnBackButtonPressed() {
		onClickGamePauseMenu();
	}

	void Awake() {

		// Keeps the device screen awake for the whole battle.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		instance = this;

		print("create commander done");

		// Survival mode adds its controller from Resources here, before Start. Its
		// OnSurvivalGameOver event is what ends a survival game.
		if(OS_TeamManager.instance.shouldStartSurvivalMode()) {
			Instantiate(
			Resources.Load ("System/SurvivalController") as GameObject);	
		}
	}

	IEnumerator Start () {

		// Enemy spawning is switched on here only when no tutorial controller exists.
		if(OS_TutorialController.instance == null) OS_SpawnManager.instance.CanSpawn = true;

		isVSMode = OS_TeamManager.instance.shouldStartVsMode();

		print("vsmode:"+isVSMode);
		print("begin loadLevel");
		// The level must finish loading before anything below runs. FindObjectOfType for the enemy
		// group and for OS_Level waypoints only finds objects from the additively loaded level
		// once it is in the scene.
		yield return StartCoroutine(loadLevel());
		if(OnLoadLevelFinished != null) OnLoadLevelFinished();

		print("loadLevel done");
		hudText.Add(TextManager.GetText("HUD_TEXT_DESTROY_THEM_ALL"),hudTextColor, 1f);

		// VS mode spawns both teams from OS_TeamManager data. Otherwise only the player's primary
		// commander is spawned, plus an optional request commander.
		if(isVSMode) {
			print("create Team");
			challenger = new OS_VSPlayer();
			challengee = new OS_VSPlayer();

			// The player's team is spawned first and finishes completely before the 2P team
			// starts, because each coroutine is awaited in turn.
			yield return StartCoroutine(this.coCreateMyTeam());
			yield return StartCoroutine(this.coCreate2PTeam());

			challenger.uid = OS_Player.instance.uid;
			challengee.uid = OS_TeamManager.instance.other.uid;

			// Totals are read only after both teams exist. updateVSPlayers later fills the
			// remaining values, so getVSClearRank compares the end of the match with this starting
			// state.
			challenger.unit_total = OS_ForcesController.instance.alliesCount();
			challengee.unit_total = OS_ForcesController.instance.enemiesCount();

			challenger.hp_total = OS_ForcesController.instance.getAlliesTotalHP();
			challengee.hp_total = OS_ForcesController.instance.getEnemisTotalHP();

			// The helper-user HUD is hidden in VS mode. Outside VS it is shown only when a request
			// commander joins.
			pnlHelpUserInfoHud.gameObject.SetActive(false);

		} else {
			print("create commander");
			OS_Commander com = this.createCommanderNormal();
			// Waits one frame before the request commander is spawned; that commander takes
			// OS_ForcesController.instance.commander as its leader.
			yield return null;
			// A request commander is used only if one exists, its id is neither null nor empty,
			// and createOnGameStart is set.
			if(OS_RequestCommander.instance.requestCommander != null
			   && OS_RequestCommander.instance.requestCommander.commander_id != null
			   && !OS_RequestCommander.instance.requestCommander.commander_id.Equals(string.Empty)
			   && OS_RequestCommander.instance.createOnGameStart
			   ) {
				this.createRequestCommander();
				pnlHelpUserInfoHud.gameObject.SetActive(true);
				pnlHelpUserInfoHud.load();

				// Resetting after use keeps the same request from carrying into a later game.
				OS_RequestCommander.instance.reset();
			} else {
				pnlHelpUserInfoHud.gameObject.SetActive(false);
			}
		}

		if(OS_TutorialController.instance == null) AudioController.PlayMusic("bgm_game");

		// isStageCleared reads this group's child count, so it must be found after the level load
		// above.
		enemySpwanGroup = FindObjectOfType<OS_EditorEnemyGroup>();

		// IsGameOver is cleared just before OnGameStarted, so listeners see a running game.
		this.IsGameOver = false;
		if(OnGameStarted != null) OnGameStarted();

		// After one second, each in-game coach found in the scene runs its coaching in turn. The
		// loop stops at the first coach whose isMatched is true after it runs.
		yield return new WaitForSeconds(1.0f);

		MCSUI_INGAME_COACH[] coaches = (MCSUI_INGAME_COACH[])GameObject.FindObjectsOfType(typeof(MCSUI_INGAME_COACH));
		foreach(MCSUI_INGAME_COACH coach in coaches) {
			yield return StartCoroutine(coach.doCoach());
			if(coach.isMatched) break;
		}
	}



	/// <summary>
	/// Picks a random commander from the database and stores it in
	/// OS_RequestCommander.instance.requestCommander with a randomized exp and special level, then
	/// shows it on the request icon. The integer Random.Range excludes its maximum, so the index
	/// runs from 0 to total-1.
	/// </summary>
	public void genRequestCommanderCandidate() {
		int total = OS_CommanderDB.instance.commander_db.Length;
		OS_DB_Commander r = OS_CommanderDB.instance.commander_db[Random.Range(0,total)];	
		
		
		// The exp is 75% to 100% of exp_final; for example, an exp_final of 1000 gives a value
		// between 750 and 1000.
		float exp =r.exp_final * Random.Range(0.75f,1f);
		float special_level_percent =Random.Range(4f,7f);
		
		OS_RequestCommander.instance.requestCommander = new OS_PD_CommanderInfo();
		OS_RequestCommander.instance.requestCommander.commander_id = r.commander_id;
		OS_RequestCommander.instance.requestCommander.exp = exp;
		// The float range 4 to 7 is truncated to 4–7 and clamped to 4–6. A roll of 6.8 gives 6,
		// and only an exact 7.0 reaches the clamp.
		OS_RequestCommander.instance.requestCommander.special_level 
			= Mathf.Clamp ((int)special_level_percent,4,6);
		
		this.requestCommanderPanelIcon.setCommanderInfo(OS_RequestCommander.instance.requestCommander.commander_id,
		                                                OS_RequestCommander.instance.requestCommander.exp,
		                                                OS_RequestCommander.instance.requestCommander.special_level);
	}

	/// <summary>
	/// Lets other code raise OnLoadLevelFinished without going through Start.
	/// </summary>
	public void forceFireEventLoadLevelFinish() {
		if(OnLoadLevelFinished != null) OnLoadLevelFinished();
	}

	/// <summary>
	/// Spawns the stored request commander as an AI follower of the forces commander. It needs
	/// requestCommander set beforehand, and the requestCommanderSpawned flag makes repeat calls do
	/// nothing.
	/// </summary>
	public void createRequestCommander() {
		print("onClickCreateRequestCommander");

		if(this.requestCommanderSpawned == false) {
			OS_DB_Commander c = OS_CommanderDB.instance.getDB(OS_RequestCommander.instance.requestCommander.commander_id);
			OS_Commander com = createCommander(OS_RequestCommander.instance.requestCommander.commander_id);
			com.exp = OS_RequestCommander.instance.requestCommander.exp;
			com.special_level = (int)OS_RequestCommander.instance.requestCommander.special_level;
			// overallLevel is set to the special level, the same as for every commander created in
			// this class.
			com.overallLevel = com.special_level;
			com.playerControlled = false;
			com.leader = OS_ForcesController.instance.commander;
			com.control_mode = OS_Commander.CONTROL_MODE.ai_team_member;

			this.requestCommanderSpawned = true;

			// Registers the request commander's special skill at its level, so its bonus is
			// included in the skill sums at game end.
			OS_SkillEffectiveManager.instance.add(OS_RequestCommander.instance.requestCommander.commander_id
			                                      ,(int)OS_RequestCommander.instance.requestCommander.special_level);

			// The localized text carries "##" as the place for the commander's name.
			hudText.Add(TextManager.GetText("REQUEST_COMMANDER_ENTER").Replace("##",c.commander_name),hudTextColor, 1f);
		}
	}


	/// <summary>
	/// Builds the player's VS team: the first commander becomes leader, the other commanders follow
	/// it, and then each unit is spawned and attached to that leader. The team must hold at least
	/// one commander, because the leader is used for the units and at the end.
	/// </summary>
	IEnumerator coCreateMyTeam() {

		OS_Commander	leader = null;
		{
			// Marks the first list entry as leader and clears the flag on all others, so exactly
			// one leader exists whatever the stored flags were.
			int _k = 0;
			foreach(OS_TeamMemberCommander cmd in OS_TeamManager.instance.my_team.commanders) {
				if(_k == 0) {
					cmd.leader = true;
				} else {
					cmd.leader = false;
				}
				_k++;
			}
		}


		// The leader is created before the members, because each member and unit needs it as its
		// leader reference.
		foreach(OS_TeamMemberCommander cmd in OS_TeamManager.instance.my_team.commanders) {
			if(cmd.leader) {
				leader = createCommanderVSLeader(cmd.commander_id,cmd.exp,cmd.special_level);
				commander_leader_1p = leader;
				yield return null;
				break;
			}
		}

		foreach(OS_TeamMemberCommander cmd in OS_TeamManager.instance.my_team.commanders) {
			if(!cmd.leader) {
				createCommanderVSMember(cmd.commander_id,cmd.exp,cmd.special_level,leader);
				// Yielding after each spawn spreads the creation over frames.
				yield return null;
			}
		}

		// Waits 0.4 s between the commanders and the units.
		yield return new WaitForSeconds(0.4f);
		foreach(OS_TeamMemberUnit unit in OS_TeamManager.instance.my_team.units) {
			for(int i = 0 ; i < unit.count ; i++) {
				// The unit id must match an OS_LifeMover.UNIT_TYPE name exactly; Enum.Parse throws
				// otherwise.
				GameObject ne = OS_SpawnManager.instance.doVSUnitSpawn((OS_LifeMover.UNIT_TYPE)System.Enum.Parse(typeof(OS_LifeMover.UNIT_TYPE),unit.unit_id),OS_LifeMover.FORCE_SIDE.alley,unit.level);
				OS_Follower f = ne.GetComponent<OS_Follower>();
				f.leader = leader;
				f.waypoint = FindObjectOfType<OS_Level>().aiCommanderWayPoint.transform;

				// Units are placed from the commander property (set through OnCommanderCreated),
				// within 0.1 to either side and 3 units below it.
				float randomX = commander.transform.position.x + Random.Range(-0.1f,0.1f);
				float randomY = commander.transform.position.y - 3f;
				ne.transform.parent = alliesContainer;
				ne.transform.position = new Vector3(randomX,randomY,0);
				yield return null;
			}
		}

		// Only after all units exist does the leader leave AI control and move to its initial
		// point.
		leader.setAIControlMode(false);
		leader.goInnitialPoint();
	}

	/// <summary>
	/// Builds the opponent's VS team from OS_TeamManager.instance.other the same way, but with the
	/// 2P prefabs and spawn point, the enemy side, the boss-group flag, and no 0.4 s pause before
	/// the units.
	/// </summary>
	IEnumerator coCreate2PTeam() {

		OS_Commander	leader = null;
		{
			int _k = 0;
			// The same first-is-leader rule as the player's team, applied to the opponent's list.
			foreach(OS_TeamMemberCommander cmd in OS_TeamManager.instance.other.other_team.commanders) {
				if(_k == 0) {
					cmd.leader = true;
				} else {
					cmd.leader = false;
				}
				_k++;
			}
		}


		foreach(OS_TeamMemberCommander cmd in OS_TeamManager.instance.other.other_team.commanders) {
			if(cmd.leader) {
				leader = createCommander2PVSLeader(cmd.commander_id,cmd.exp,cmd.special_level);
				// The opponent leader and each of its units are flagged as part of the boss group
				// in their OS_StackFSM.
				leader.GetComponent<OS_StackFSM>().isInBossGroup = true;
				commander_leader_2p = leader;
				yield return null;
				break;
			}
		}

		foreach(OS_TeamMemberCommander cmd in OS_TeamManager.instance.other.other_team.commanders) {
			if(!cmd.leader) {
				createCommander2PVSMember(cmd.commander_id,cmd.exp,cmd.special_level,leader);
				yield return null;
			}
		}


		foreach(OS_TeamMemberUnit unit in OS_TeamManager.instance.other.other_team.units) {
			for(int i = 0 ; i < unit.count ; i++) {

				// The unit id passes through OS_UnitAbilityManager, and the id of the returned
				// record is what gets parsed into UNIT_TYPE.
				OS_UA_Unit db = OS_UnitAbilityManager.instance.getUnit(unit.unit_id);

				GameObject ne = OS_SpawnManager.instance.doVSUnitSpawn((OS_LifeMover.UNIT_TYPE)System.Enum.Parse(typeof(OS_LifeMover.UNIT_TYPE),db.unit_id),OS_LifeMover.FORCE_SIDE.enemy,unit.level);
				OS_Follower f = ne.GetComponent<OS_Follower>();
				f.leader = leader;
				f.waypoint = FindObjectOfType<OS_Level>().aiCommanderWayPoint.transform;

				// Opponent units are scattered within 0.5 of the leader on both axes, with z
				// always 0.
				float randomX = leader.transform.position.x + Random.Range(-0.5f,0.5f);
				float randomY = leader.transform.position.y + Random.Range(-0.5f,0.5f);
				ne.transform.parent = enemyContainer;
				ne.transform.position = new Vector3(randomX,randomY,0);
				ne.GetComponent<OS_StackFSM>().isInBossGroup = true;
				yield return null;
			}
		}
	}

	/// <summary>
	/// Creates the player's VS leader with no leader of its own, under player control in
	/// player_realistic mode.
	/// </summary>
	OS_Commander createCommanderVSLeader(string commander_id, float exp, int special_level) {
		OS_Commander com = createCommander(commander_id);
		com.exp = exp;
		com.special_level = special_level;
		com.overallLevel = special_level;
		com.leader = null;
		com.playerControlled = true;
		com.control_mode = OS_Commander.CONTROL_MODE.player_realistic;
		return com;
	}

	/// <summary>
	/// Creates a player-side VS commander that follows the given leader as an AI team member.
	/// </summary>
	void createCommanderVSMember(string commander_id, float exp, int special_level, OS_Mover leader) {
		OS_Commander com = createCommander(commander_id);
		com.exp = exp;
		com.special_level = special_level;
		com.overallLevel = special_level;
		com.leader = leader;
		com.playerControlled = false;
		com.control_mode = OS_Commander.CONTROL_MODE.ai_team_member;
	}

	/// <summary>
	/// Creates an opponent commander from the 2P prefab that follows the given leader as an AI team
	/// member.
	/// </summary>
	void createCommander2PVSMember(string commander_id, float exp, int special_level, OS_Mover leader) {
		OS_Commander com = create2PCommander(commander_id);
		com.exp = exp;
		com.special_level = special_level;
		com.overallLevel = special_level;
		com.leader = leader;
		com.playerControlled = false;
		com.control_mode = OS_Commander.CONTROL_MODE.ai_team_member;
	}

	/// <summary>
	/// Creates the opponent leader. Only this method sets the ENEMY_FORCES layer and the enemy side
	/// on a commander; it leaves control_mode as the prefab sets it.
	/// </summary>
	OS_Commander createCommander2PVSLeader(string commander_id, float exp, int special_level) {
		OS_Commander com = create2PCommander(commander_id);
		com.exp = exp;
		com.special_level = special_level;
		com.overallLevel = special_level;
		com.leader = null;
		com.gameObject.layer = LayerMask.NameToLayer("ENEMY_FORCES");
		com.forceSide = OS_LifeMover.FORCE_SIDE.enemy;
		com.playerControlled = false;
		return com;
	}

	/// <summary>
	/// Spawns the player's primary commander with its saved exp and effective special level, and
	/// registers its skill, which then counts toward the end-of-game bonuses.
	/// </summary>
	OS_Commander createCommanderNormal() {
		string commander_id = OS_PlayerData.instance.primaryCommander;
		OS_Commander com = createCommander(commander_id);
		com.exp = OS_PlayerData.instance.getCommander(commander_id).exp;
		OS_PD_CommanderInfo com_info = OS_PlayerData.instance.getCommander(commander_id);
		// SpecialLevelEffective is truncated to an int; for example, 5.9 becomes 5.
		com.special_level = (int)com_info.SpecialLevelEffective;
		com.overallLevel = com.special_level;
		com.playerControlled = true;
		OS_SkillEffectiveManager.instance.add(com_info);
		return com;
	}

	/// <summary>
	/// Shared spawn for player-side commanders. The database path is turned into a Resources path:
	/// "Assets/Resources/Units/Hero.prefab" becomes "Units/Hero". The prefab is instantiated at the
	/// commander spawn point and its OS_Commander component gets the database record.
	/// </summary>
	OS_Commander createCommander(string commander_id) {
		OS_DB_Commander db = OS_CommanderDB.instance.getDB(commander_id);
		GameObject ne = (GameObject)Instantiate( Resources.Load( db.prefab_path
		                                                        .Replace("Assets/Resources/","")
		                                                        .Replace(".prefab","")
		                                                        ) as GameObject
		                                        ,OS_SpawnLocations.instance.commanderSpawnLocation.position ,
		                                        OS_SpawnLocations.instance.commanderSpawnLocation.rotation);
		OS_Commander com = ne.GetComponent<OS_Commander>();
		com.db = db;
		print(string.Format("createCommander:{0}/{1}",db.prefab_path,commander_id));
		return com;
	}

	/// <summary>
	/// Same as createCommander, but it uses prefab_path_vs2p and the opponent's spawn location.
	/// </summary>
	OS_Commander create2PCommander(string commander_id) {
		print("create2PCommander:"+commander_id);
		OS_DB_Commander db = OS_CommanderDB.instance.getDB(commander_id);
		GameObject ne = (GameObject)Instantiate( Resources.Load( db.prefab_path_vs2p
		                                                        .Replace("Assets/Resources/","")
		                                                        .Replace(".prefab","")
		                                                        ) as GameObject
		                                        ,OS_SpawnLocations.instance.vs2PCommanderSpawnLocation.position ,
		                                        OS_SpawnLocations.instance.vs2PCommanderSpawnLocation.rotation);
		OS_Commander com = ne.GetComponent<OS_Commander>();
		com.db = db;
		print(string.Format("createCommander:{0}/{1}",db.prefab_path_vs2p,"vs2p_"+commander_id));
		return com;
	}

	/// <summary>
	/// Every handler added here is removed in OnDisable. The events are static, so a handler left
	/// attached would keep calling into a disabled or destroyed controller.
	/// </summary>
	void OnEnable() {
		OS_Commander.OnCommanderCreated += this.onCommandCreated;
		OS_SpawnManager.OnAlleyCreated += this.onAlleyCreated;
		OS_SpawnManager.OnEnemyCreated += this.onEnemyCreated;
		OS_Commander.OnCommanderLevelUp += this.onCommanderLevelUp;
		OS_Player.OnPlayerLevelUp += this.onPlayerLevelUp;
		OS_ForcesController.OnForceDestroyed += this.onForceDestroyed;
		OS_ForcesController.OnForceRemoved += this.onForceRemoved;
		GamePausePanelController.OnGamePauseGameQuit += HandleOnGamePauseGameQuit;
		OS_SpawnManager.OnVsUnitCreated += HandleOnVsUnitCreated;
		OS_GameAchievementManager.OnItemAquired += HandleOnItemAquired;
		OS_SurvivalController.OnSurvivalGameOver += HandleOnSurvivalGameOver;
		OS_RunController.OnRunGameOver += HandleOnRunGameOver;

		// The base window class gets its own enable step after these subscriptions.
		base.OnEnable();
	}

	void OnDisable() {
		OS_Commander.OnCommanderCreated -= this.onCommandCreated;
		OS_SpawnManager.OnAlleyCreated -= this.onAlleyCreated;
		OS_SpawnManager.OnEnemyCreated -= this.onEnemyCreated;
		OS_Commander.OnCommanderLevelUp -= this.onCommanderLevelUp;
		OS_Player.OnPlayerLevelUp -= this.onPlayerLevelUp;
		OS_ForcesController.OnForceDestroyed -= this.onForceDestroyed;
		OS_ForcesController.OnForceRemoved -= this.onForceRemoved;
		GamePausePanelController.OnGamePauseGameQuit -= HandleOnGamePauseGameQuit;
		OS_SpawnManager.OnVsUnitCreated -= HandleOnVsUnitCreated;
		OS_GameAchievementManager.OnItemAquired -= HandleOnItemAquired;
		OS_SurvivalController.OnSurvivalGameOver -= HandleOnSurvivalGameOver;
		OS_RunController.OnRunGameOver -= HandleOnRunGameOver;
		base.OnDisable();
	}
		
	/// <summary>
	/// Loads the active level's scene additively by Level_id and waits for it to finish. Run mode
	/// skips loading, and so does a scene that already holds an OS_Level. The derived prefab path
	/// is only printed.
	/// </summary>
	IEnumerator loadLevel() {
		print("loadLevel");

		if(OS_GameUtil.isRun()) yield break;

		OS_LevelInfo iLevelInfo = OS_LevelResourceManager.instance.activeLevelInfo;

		if (FindObjectOfType<OS_Level>() == null) {
			string _levelPath = iLevelInfo.Level_path.Replace("Resources/","").Replace(".prefab","");
			print("loading..."+_levelPath);
			AsyncOperation async = Application.LoadLevelAdditiveAsync (iLevelInfo.Level_id);
			
			// Yielding the AsyncOperation suspends Start until the additive load has completed.
			yield return async;
		} else {
			print("skip load level");
			yield break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Time.deltaTime is scaled, so play time follows the current speed setting and stops while
		// paused.
		this.playTime += Time.deltaTime;

		// The timer counts down to just below zero and then stays there until onEnemyHit resets
		// it.
		if(this.battleActiveTimer > 0.0f) this.battleActiveTimer -= Time.deltaTime;
	}


	/// <summary>
	/// True for 5 seconds of scaled time after the most recent onEnemyHit call.
	/// </summary>
	public bool isBattleActive() {
		return this.battleActiveTimer > 0.0f;
	}

	private Vector2 _targetPosition;
	/// <summary>
	/// Setting this stores the value and notifies listeners with the stored x and y only. Setting
	/// the same position again still raises the event.
	/// </summary>
	public Vector3 ControlTargetPosition {
		get {
			return _targetPosition;
		}
		set{
			this._targetPosition = value;
			
			if(OnControlTargetPositionUpdated != null) {
				OnControlTargetPositionUpdated(this._targetPosition);
			}
		}
	}

	Transform _attackTarget;
	/// <summary>
	/// The setter needs a non-null transform, because it reads the position to place a crosshair.
	/// The crosshair is parented to the target so it moves with it.
	/// </summary>
	public Transform ControlAttackTarget {
		get {
			return _attackTarget;
		}
		set {
			this._attackTarget = value;
			OS_EffectManager.instance.genAttackCrossHair(this._attackTarget.position).parent = _attackTarget;
			if(OnControlAttackTargetUpdated != null) OnControlAttackTargetUpdated(this._attackTarget);
		}
	}

	/// <summary>
	/// The pickup effect is attached to whichever mover took the item. The health or CP refill
	/// always goes to the forces commander, and only when one exists.
	/// </summary>
	void HandleOnItemAquired (OS_LifeMover lifeMover, OS_Item item)
	{
		if(item.item_type == OS_Item.ITEM_TYPE.hp) {
			GameObject fx = OS_EffectManager.instance.genFx("fx_item_get_hp",Vector3.zero);
			fx.transform.parent = lifeMover.transform;
			fx.transform.localPosition = Vector3.zero;
			if(OS_ForcesController.instance.commander != null ) {
				OS_ForcesController.instance.commander.chargeFullLife();
				hudText.Add(TextManager.GetText("HUD_TEXT_ITEM_GET_LIFE"),hudTextColor, 1f);
			}
		} else if(item.item_type == OS_Item.ITEM_TYPE.cp) {
			GameObject fx = OS_EffectManager.instance.genFx("fx_item_get_cp",Vector3.zero);
			fx.transform.parent = lifeMover.transform;
			fx.transform.localPosition = Vector3.zero;
			if(OS_ForcesController.instance.commander != null ) {
				OS_ForcesController.instance.commander.chargeFullCP();
				hudText.Add(TextManager.GetText("HUD_TEXT_ITEM_GET_CP"),hudTextColor, 1f);
			}
		}
	}

	/// <summary>
	/// Counts enemies that were removed rather than destroyed before the game ended; getClearRank
	/// treats them as misses.
	/// </summary>
	int enemyRemovedCnt = 0;
	public int getMissedEnemyCnt() {
		return enemyRemovedCnt;
	}
	/// <summary>
	/// Removal of an enemy counts as a miss and also runs the stage-clear check, so the last enemy
	/// escaping can still end the stage as complete.
	/// </summary>
	private void onForceRemoved(OS_LifeMover f) {
		if(this.IsGameOver == false && f.forceSide == OS_LifeMover.FORCE_SIDE.enemy) {
			this.enemyRemovedCnt++;

			this.checkGameOver(f);
		}
	}

	/// <summary>
	/// Every destroyed force, ally or enemy, goes through checkGameOver, which itself ignores
	/// survival and run modes.
	/// </summary>
	private void onForceDestroyed(OS_LifeMover f) {
		this.checkGameOver(f);
	}

	/// <summary>
	/// Survival end is driven by OS_SurvivalController. The speed is reset even if the game was
	/// already over, and the result sequence starts only once.
	/// </summary>
	void HandleOnSurvivalGameOver ()
	{
		setTimeNormal();
		if(this.IsGameOver == false) {
			this.IsGameOver = true;
			if(OnMissionFailed != null) OnMissionFailed();
			if(OnGameEnded != null) OnGameEnded();

			StartCoroutine(doSurvivalGameOver());
		}
	}



	/// <summary>
	/// Run mode ends the same way through OS_RunController's event.
	/// </summary>
	void HandleOnRunGameOver ()
	{
		setTimeNormal();
		if(this.IsGameOver == false) {
			this.IsGameOver = true;
			if(OnMissionFailed != null) OnMissionFailed();
			if(OnGameEnded != null) OnGameEnded();

			StartCoroutine(doRunGameOver());
		}
	}


	/// <summary>
	/// Decides the end of a mission or VS game after a force is lost. Losing the last enemy means
	/// victory or mission complete. In VS, losing the last ally means defeat; in a mission, losing
	/// the forces commander means failure. Survival and run modes do nothing here.
	/// </summary>
	private void checkGameOver(OS_LifeMover f) {


		if(OS_GameUtil.isSurvival()) {
		} else if(OS_GameUtil.isRun()) {	
		} else {
			if(this.IsGameOver == false && f.forceSide == OS_LifeMover.FORCE_SIDE.enemy) {
				
				// In VS, enemy losses end the game only when isStageCleared reports no enemies
				// left and none left to spawn.
				if(this.isVSMode) {
					if(this.isStageCleared()) {
						this.IsGameOver = true;
						if(OnGameEnded != null) OnGameEnded();
						StartCoroutine(doMissionCompleteVSVictory());
					}

				} else {			
					if(this.isStageCleared()) {
						print("enemyRemovedCnt: " + this.enemyRemovedCnt);
						this.IsGameOver = true;
						if(OnGameEnded != null) OnGameEnded();
						StartCoroutine(doMissionComplete());
					}
				}
			} else if(this.IsGameOver == false && f.forceSide == OS_LifeMover.FORCE_SIDE.alley) {

				if(this.isVSMode) {

					// The zero-allies check runs before the commander check, so the last ally
					// dying ends the game, and if that ally was the commander a successor is still
					// sought.
					if(OS_ForcesController.instance.alliesCount() == 0) {
						this.IsGameOver = true;
						if(OnGameEnded != null) OnGameEnded();
						print("vs defeated");
						StartCoroutine(doMissionFailedVSDefeated());
					}

					// forceQuit stops a successor from being elected while
					// HandleOnGamePauseGameQuit is killing every ally.
					if(this.forceQuit == false && f == OS_ForcesController.instance.commander) {
						OS_Commander newCommander = this.electSecondaryCommander(f);
						if(OnNewCommanderElected != null) OnNewCommanderElected(newCommander);
					}
				} else {
					// Outside VS, only the death of the forces commander ends the mission; other
					// allies dying never does.
					if(f == OS_ForcesController.instance.commander) {
						this.IsGameOver = true;
						if(OnGameEnded != null) OnGameEnded();
						StartCoroutine(doMissionFailed());
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns the allied commander with the highest commander_level under alliesContainer,
	/// skipping the fallen one. The comparison is strict, so the first commander found wins a tie.
	/// maxLevel starts at 0, so a commander at level 0 is never chosen and the result can be null,
	/// which is then passed to OnNewCommanderElected.
	/// </summary>
	OS_Commander electSecondaryCommander(OS_LifeMover f) {
		print("electSecondaryCommander");
		int maxLevel = 0;
		OS_Commander electOne = null;
		foreach(OS_Commander com in this.alliesContainer.GetComponentsInChildren<OS_Commander>()) {
			if(com == (f as OS_Commander)) continue;

			if(maxLevel < com.commander_level) {
				maxLevel = com.commander_level;
				electOne = com;
			}
		}
		print("elected:"+electOne);
		return electOne;
	}

	/// <summary>
	/// Set by the pause-menu quit; read by checkGameOver and coGamePauseMenu.
	/// </summary>
	bool forceQuit = false;

	/// <summary>
	/// Quitting from the pause menu ends the game through the normal loss path: killing every ally
	/// in VS, or the commander otherwise, lets checkGameOver start the defeat or failure sequence.
	/// </summary>
	void HandleOnGamePauseGameQuit() {
		print("HandleOnGamePauseGameQuit");
		this.forceQuit = true;
		if(this.isVSMode) {
			{
				print("kill vs allie");
				// The loop walks backwards so that an ally removed from Allies by forceKill does
				// not shift the entries still to be visited.
				for(int k = OS_ForcesController.instance.Allies.Count - 1 ; k >=0 ; k--) {
					OS_ForcesController.instance.Allies[k].forceKill();
				}
			}
		} else {
			OS_ForcesController.instance.commander.forceKill();
		}
	}

	/// <summary>
	/// Mission-clear sequence: 1x speed, a one-second music fade, the completion panel, bonus
	/// totals, the clear rank, then submission, analytics and the result screen, in that order.
	/// </summary>
	IEnumerator doMissionComplete() {
		print("doMissionComplete");
		this.setTimeNormal();

		AudioController.StopMusic(1.0f);
		yield return new WaitForSeconds(1.0f);

		yield return StartCoroutine(GameUtil.loadUI(this,"Panel mission complete"));
		yield return new WaitForSeconds(0.5f);

		if(OnScoreWillSubmit != null) OnScoreWillSubmit();

		float _playTime = this.playTime;
		float _extra_finel_score_percent = 0;
		float _extra_final_coin_percent = 0;
		float _extra_final_exp_percent = 0;

		// Skill bonuses of the same kind add up; two extra_coin skills of 10 and 5 give 15.
		foreach(OS_SkillEffective skill in OS_SkillEffectiveManager.instance.skills) {
			if(skill.specialSkill == OS_CommanderDB.SPECIAL_SKILL.extra_score) {
				_extra_finel_score_percent += skill.skillVal;
			} else if(skill.specialSkill == OS_CommanderDB.SPECIAL_SKILL.extra_coin) {
				_extra_final_coin_percent += skill.skillVal;
			} else if(skill.specialSkill == OS_CommanderDB.SPECIAL_SKILL.extra_exp) {
				_extra_final_exp_percent += skill.skillVal;
			}
		}

		print("_extra_finel_score_percent "+_extra_finel_score_percent);
		print("_extra_final_coin_percent "+_extra_final_coin_percent);
		print("_extra_final_exp_percent "+_extra_final_exp_percent);

		// getClearRank runs after the panel has loaded, but playTime no longer grows because the
		// game is over only in the sense that nothing stops it; the value read here is taken at
		// this moment.
		int _clear_rank = this.getClearRank();
		bool isGameCleared = true;

		GameResultInfo gameResultInfo 
		= new GameResultInfo(GameProgressManager.GetInstance().GameId
		                     , OS_GameAchievementManager.instance.getScore()
		                     , OS_GameAchievementManager.instance.getCoin()
		                     , OS_GameAchievementManager.instance.getExp()
		                     , (int)_playTime
		                     , _extra_finel_score_percent
		                     , _extra_final_coin_percent
		                     , _extra_final_exp_percent
		                     , OS_LevelResourceManager.instance.activeLevelInfo.Area_id
		                     , OS_LevelResourceManager.instance.activeLevelInfo.Level_id
		                     , _clear_rank
		                     , isGameCleared);

		// Waits until the reporter's send coroutine completes before destroying the reporter's
		// GameObject.
		yield return StartCoroutine(GameResultReporter.getInstance().sendGameResult(gameResultInfo));

		print("destroying GameReulstInfo");

		Destroy(GameResultReporter.getInstance().gameObject);

		if(OnScoreDidSubmit != null) OnScoreDidSubmit();

		// The analytics key names area and level; Area_id 2 and Level_id 5 give "GAME_END:2:5",
		// and each metric appends its own suffix.
		string keyParm = "GAME_END:"+OS_LevelResourceManager.instance.activeLevelInfo.Area_id
		+ ":" + OS_LevelResourceManager.instance.activeLevelInfo.Level_id;

		GA.API.Design.NewEvent(keyParm +":play_time", _playTime);
		GA.API.Design.NewEvent(keyParm +":coin", (float)OS_GameAchievementManager.instance.Coin);
		GA.API.Design.NewEvent(keyParm +":exp", (float)OS_GameAchievementManager.instance.Exp);
		GA.API.Design.NewEvent(keyParm +":clear_rank", (float)_clear_rank);
		GA.API.Design.NewEvent(keyParm +":is_game_cleared", isGameCleared ? 1:0);

		yield return new WaitForSeconds(0.5f);

		// The result screen is started as a separate coroutine; this sequence does not wait for
		// it.
		StartCoroutine(KKHomeManager.instance.showGameResult(gameResultInfo));
		
	}

	/// <summary>
	/// Reads the remaining units and HP of both sides into the VS players; both VS end sequences
	/// call it before their panels.
	/// </summary>
	void updateVSPlayers() {
		challenger.unit_remaining = OS_ForcesController.instance.alliesCount();
		challengee.unit_remaining = OS_ForcesController.instance.enemiesCount();
		challenger.hp_remaining = OS_ForcesController.instance.getAlliesTotalHP();
		challengee.hp_remaining = OS_ForcesController.instance.getEnemisTotalHP();
	}

	/// <summary>
	/// The battle point is 10 plus 10 × 0.65 × (opponent starting HP ÷ own starting HP). Equal HP
	/// gives 10 + 6.5, cast down to 16; an opponent with twice the HP gives 10 + 13 = 23.
	/// </summary>
	int getBattlePointVsResult() {
		float exp_base = 10f;
		float hp_rate = this.challengee.hp_total / this.challenger.hp_total;
		float hp_bonus = 1.0f * hp_rate;
		float exp_bonus = exp_base * hp_bonus * 0.65f;
		return (int) (exp_base + exp_bonus);
	}

	/// <summary>
	/// Victory ranks by the challenger's HP share left: above 0.9 gives 3, below 0.15 gives 1,
	/// otherwise 2. So 95 of 100 gives 3, and 50 of 100 gives 2. Defeat applies the same bands to
	/// the challengee's share and returns -3, -1 or -2.
	/// </summary>
	int getVSClearRank(bool isVictory) {
		if(isVictory) {
			float hp_remaining_rate = this.challenger.hp_remaining / this.challenger.hp_total;
			print("hp_remaing_rate:"+hp_remaining_rate);

			int clear_rank = 0;
			if(hp_remaining_rate > 0.9f) {
				clear_rank = 3;
			} else if(hp_remaining_rate < 0.15f) {
				clear_rank = 1;
			} else {
				clear_rank = 2;
			}
			return clear_rank;
		} else {
			float hp_remaining_rate = this.challengee.hp_remaining / this.challengee.hp_total;
			print("hp_remaing_rate:"+hp_remaining_rate);
			
			int clear_rank = 0;
			if(hp_remaining_rate > 0.9f) {
				clear_rank = -3;
			} else if(hp_remaining_rate < 0.15f) {
				clear_rank = -1;
			} else {
				clear_rank = -2;
			}
			return clear_rank;
		}
	}

	/// <summary>
	/// Coins are base × (1 + opponent starting HP ÷ own starting HP); a base of 100 against an
	/// opponent with twice the HP gives 100 + 200 = 300.
	/// </summary>
	int getCoinVsResult() {
		float coin_base = GameProgressManager.GetInstance().VSBattleResultCoinBase_Challenger;
		float hp_rate = this.challengee.hp_total / this.challenger.hp_total;
		float hp_bonus = 1.0f * hp_rate;
		float coin_bonus = coin_base * hp_bonus;
		print("hp_rate:"+hp_rate);
		
		return (int) (coin_base + coin_bonus);
	}

	/// <summary>
	/// VS victory sequence. Remaining values are captured first, then the rank, coins and battle
	/// point are derived from them; after submission a push message is sent to the challengee's
	/// uid.
	/// </summary>
	IEnumerator doMissionCompleteVSVictory() {
		print("doMissionComplete");
		this.setTimeNormal();
		
		AudioController.StopMusic(1.0f);

		updateVSPlayers();

		yield return new WaitForSeconds(1.0f);

		yield return StartCoroutine(GameUtil.loadUI(this,"Panel vs victory"));
		yield return new WaitForSeconds(0.5f);
		
		if(OnScoreWillSubmit != null) OnScoreWillSubmit();
		
		// VS results carry no play time; the value stays 0 and is not passed on.
		float _playTime = 0;
		float _extra_finel_score_percent = 0;
		float _extra_final_coin_percent = 0;
		float _extra_final_exp_percent = 0;
		
		foreach(OS_SkillEffective skill in OS_SkillEffectiveManager.instance.skills) {
			if(skill.specialSkill == OS_CommanderDB.SPECIAL_SKILL.extra_score) {
				_extra_finel_score_percent += skill.skillVal;
			} else if(skill.specialSkill == OS_CommanderDB.SPECIAL_SKILL.extra_coin) {
				_extra_final_coin_percent += skill.skillVal;
			} else if(skill.specialSkill == OS_CommanderDB.SPECIAL_SKILL.extra_exp) {
				_extra_final_exp_percent += skill.skillVal;
			}
		}
		
		print("_extra_finel_score_percent "+_extra_finel_score_percent);
		print("_extra_final_coin_percent "+_extra_final_coin_percent);
		print("_extra_final_exp_percent "+_extra_final_exp_percent);
		

		bool isVictory = true;
		int _clear_rank = this.getVSClearRank(isVictory);
		int _coin = this.getCoinVsResult();
		int vs_battle_point = this.getBattlePointVsResult();

		GameResultInfoVS gameResultInfo 
		= new GameResultInfoVS(GameProgressManager.GetInstance().GameId
		                       , _coin
		                       , _extra_final_coin_percent
		                       , _clear_rank
		                       , vs_battle_point 
		                       , isVictory
		                       , this.challenger
		                       , this.challengee
		                       				,GameProgressManager.GetInstance().VSBattleResultCoinBase_Challengee);
		

		yield return StartCoroutine(GameResultReporter.getInstance().sendGameResult(gameResultInfo));
		
		print("destroying GameReulstInfo");
		
		Destroy(GameResultReporter.getInstance().gameObject);
		
		if(OnScoreDidSubmit != null) OnScoreDidSubmit();
		
		yield return new WaitForSeconds(0.5f);
		
		StartCoroutine(KKHomeManager.instance.showGameResult(gameResultInfo));

		// The body key uses the negated rank, so a victory rank of 3 selects
		// "VS_BATTLE_RESULT_BODY_-3". The challenger name placeholder is filled with the local
		// player's name.
		KakaoManager.instance.sendPushMsg(gameResultInfo.challengee.uid
		                                  ,TextManager.GetText("VS_BATTLE_RESULT_TITLE_DEFEATED")
		                                  ,TextManager.GetText("VS_BATTLE_RESULT_BODY_"+((int)(_clear_rank*-1)).ToString("0"))
		                    				.Replace("#CHALLENGER_NAME#", OS_Player.instance.name)
		                                  ,true);
	}


	/// <summary>
	/// Run-mode result sequence. It waits one frame, then follows the same panel, bonus and submit
	/// order as a mission clear, and reports kills and distance from OS_RunController.
	/// </summary>
	IEnumerator doRunGameOver() {
		print("doRunGameOver");

		yield return null;

		this.setTimeNormal();

		AudioController.StopMusic(1.0f);

		if(OnMissionFailed != null) OnMissionFailed();
		
		yield return new WaitForSeconds(1.0f);
		yield return StartCoroutine(GameUtil.loadUI(this,"Panel run complete"));
		yield return new WaitForSeconds(0.5f);


		if(OnScoreWillSubmit != null) OnScoreWillSubmit();
		
		float _playTime = this.playTime;
		float _extra_finel_score_percent = 0;
		float _extra_final_coin_percent = 0;
		float _extra_final_exp_percent = 0;
		
		foreach(OS_SkillEffective skill in OS_SkillEffectiveManager.instance.skills) {
			if(skill.specialSkill == OS_CommanderDB.SPECIAL_SKILL.extra_score) {
				_extra_finel_score_percent += skill.skillVal;
			} else if(skill.specialSkill == OS_CommanderDB.SPECIAL_SKILL.extra_coin) {
				_extra_final_coin_percent += skill.skillVal;
			} else if(skill.specialSkill == OS_CommanderDB.SPECIAL_SKILL.extra_exp) {
				_extra_final_exp_percent += skill.skillVal;
			}
		}
		
		print("_extra_finel_score_percent "+_extra_finel_score_percent);
		print("_extra_final_coin_percent "+_extra_final_coin_percent);
		print("_extra_final_exp_percent "+_extra_final_exp_percent);
		
		int _clear_rank = -1;
		bool isGameCleared = true;
		
		GameResultInfoRun gameResultInfo 
		= new GameResultInfoRun(GameProgressManager.GetInstance().GameId
		                     , OS_GameAchievementManager.instance.getScore()
		                     , OS_GameAchievementManager.instance.getCoin()
		                     , OS_GameAchievementManager.instance.getExp()
		                     , (int)_playTime
		                     , _extra_finel_score_percent
		                     , _extra_final_coin_percent
		                     , _extra_final_exp_percent
		                     , (int)OS_RunController.instance.killCnt
		                     , OS_RunController.instance.getDistance());
		
		yield return StartCoroutine(GameResultReporter.getInstance().sendGameResult(gameResultInfo));
		
		print("destroying GameReulstInfo");
		
		Destroy(GameResultReporter.getInstance().gameObject);
		
		if(OnScoreDidSubmit != null) OnScoreDidSubmit();
		
		// Run analytics use one fixed key instead of an area and level pair.
		string keyParm = "GAME_END:RUN";
		
		GA.API.Design.NewEvent(keyParm +":play_time", _playTime);
		GA.API.Design.NewEvent(keyParm +":coin", (float)OS_GameAchievementManager.instance.Coin);
		GA.API.Design.NewEvent(keyParm +":exp", (float)OS_GameAchievementManager.instance.Exp);
		GA.API.Design.NewEvent(keyParm +":waves", (float)OS_RunController.instance.waveIndex);
		GA.API.Design.NewEvent(keyParm +":kills", (float)OS_RunController.instance.killCnt);
		GA.API.Design.NewEvent(keyParm +":distance", OS_RunController.instance.getDistance());

		yield return new WaitForSeconds(0.5f);
		
		StartCoroutine(KKHomeManager.instance.showGameResult(gameResultInfo));


	}

	/// <summary>
	/// Survival result sequence. It matches the run sequence but reports kill count and waves from
	/// OS_SurvivalController and has no distance.
	/// </summary>
	IEnumerator doSurvivalGameOver() {
		print("doSurvivalGameOver");
		this.setTimeNormal();
		
		AudioController.StopMusic(1.0f);
		
		if(OnMissionFailed != null) OnMissionFailed();
		
		yield return new WaitForSeconds(1.0f);
		yield return StartCoroutine(GameUtil.loadUI(this,"Panel survival complete"));
		yield return new WaitForSeconds(0.5f);
		
		
		if(OnScoreWillSubmit != null) OnScoreWillSubmit();
		
		float _playTime = this.playTime;
		float _extra_finel_score_percent = 0;
		float _extra_final_coin_percent = 0;
		float _extra_final_exp_percent = 0;
		
		foreach(OS_SkillEffective skill in OS_SkillEffectiveManager.instance.skills) {
			if(skill.specialSkill == OS_CommanderDB.SPECIAL_SKILL.extra_score) {
				_extra_finel_score_percent += skill.skillVal;
			} else if(skill.specialSkill == OS_CommanderDB.SPECIAL_SKILL.extra_coin) {
				_extra_final_coin_percent += skill.skillVal;
			} else if(skill.specialSkill == OS_CommanderDB.SPECIAL_SKILL.extra_exp) {
				_extra_final_exp_percent += skill.skillVal;
			}
		}
		
		print("_extra_finel_score_percent "+_extra_finel_score_percent);
		print("_extra_final_coin_percent "+_extra_final_coin_percent);
		print("_extra_final_exp_percent "+_extra_final_exp_percent);
		
		int _clear_rank = -1;
		bool isGameCleared = true;
		
		GameResultInfoSurvival gameResultInfo 
		= new GameResultInfoSurvival(GameProgressManager.GetInstance().GameId
		                        , OS_GameAchievementManager.instance.getScore()
		                        , OS_GameAchievementManager.instance.getCoin()
		                        , OS_GameAchievementManager.instance.getExp()
		                        , (int)_playTime
		                        , _extra_finel_score_percent
		                        , _extra_final_coin_percent
		                        , _extra_final_exp_percent
		                        , (int)OS_SurvivalController.instance.killCnt
		                        );
		
		yield return StartCoroutine(GameResultReporter.getInstance().sendGameResult(gameResultInfo));
		
		print("destroying GameReulstInfo");
		
		Destroy(GameResultReporter.getInstance().gameObject);
		
		if(OnScoreDidSubmit != null) OnScoreDidSubmit();
		
		string keyParm = "GAME_END:SURVIVAL";
		
		GA.API.Design.NewEvent(keyParm +":play_time", _playTime);
		GA.API.Design.NewEvent(keyParm +":coin", (float)OS_GameAchievementManager.instance.Coin);
		GA.API.Design.NewEvent(keyParm +":exp", (float)OS_GameAchievementManager.instance.Exp);
		GA.API.Design.NewEvent(keyParm +":waves", (float)OS_SurvivalController.instance.waveIndex);
		GA.API.Design.NewEvent(keyParm +":kills", (float)OS_SurvivalController.instance.killCnt);
		
		yield return new WaitForSeconds(0.5f);
		
		StartCoroutine(KKHomeManager.instance.showGameResult(gameResultInfo));
	}

	/// <summary>
	/// Mission-failed sequence. It submits the achieved score, coins and exp with rank -1, the
	/// cleared flag false, and play time 0; no analytics events are sent here.
	/// </summary>
	IEnumerator doMissionFailed() {
		print("doMissionFailed");
		this.setTimeNormal();
		
		AudioController.StopMusic(1.0f);
		
		if(OnMissionFailed != null) OnMissionFailed();
		
		yield return new WaitForSeconds(1.0f);
		yield return StartCoroutine(GameUtil.loadUI(this,"Panel mission failed"));
		yield return new WaitForSeconds(0.5f);
		
		
		if(OnScoreWillSubmit != null) OnScoreWillSubmit();
		
		float _playTime = 0;
		float _extra_finel_score_percent = 0;
		float _extra_final_coin_percent = 0;
		float _extra_final_exp_percent = 0;
		
		foreach(OS_SkillEffective skill in OS_SkillEffectiveManager.instance.skills) {
			if(skill.specialSkill == OS_CommanderDB.SPECIAL_SKILL.extra_score) {
				_extra_finel_score_percent += skill.skillVal;
			} else if(skill.specialSkill == OS_CommanderDB.SPECIAL_SKILL.extra_coin) {
				_extra_final_coin_percent += skill.skillVal;
			} else if(skill.specialSkill == OS_CommanderDB.SPECIAL_SKILL.extra_exp) {
				_extra_final_exp_percent += skill.skillVal;
			}
		}

		BRANELORSysUtil.p("_extra_finel_score_percent "+_extra_finel_score_percent);
		BRANELORSysUtil.p("_extra_final_coin_percent "+_extra_final_coin_percent);
		BRANELORSysUtil.p("_extra_final_exp_percent "+_extra_final_exp_percent);
		
		int _clear_rank = -1;
		bool isGameCleared = false;
		
		GameResultInfo gameResultInfo 
		= new GameResultInfo(GameProgressManager.GetInstance().GameId
		                     , OS_GameAchievementManager.instance.getScore()
		                     , OS_GameAchievementManager.instance.getCoin()
		                     , OS_GameAchievementManager.instance.getExp()
		                     , (int)_playTime
		                     , _extra_finel_score_percent
		                     , _extra_final_coin_percent
		                     , _extra_final_exp_percent
		                     , OS_LevelResourceManager.instance.activeLevelInfo.Area_id
		                     , OS_LevelResourceManager.instance.activeLevelInfo.Level_id
		                     , _clear_rank
		                     , isGameCleared);
		
		yield return StartCoroutine(GameResultReporter.getInstance().sendGameResult(gameResultInfo));
		Destroy(GameResultReporter.getInstance().gameObject);
		
		if(OnScoreDidSubmit != null) OnScoreDidSubmit();

		yield return new WaitForSeconds(0.5f);
		
		StartCoroutine(KKHomeManager.instance.showGameResult(gameResultInfo));
	}

	/// <summary>
	/// VS defeat sequence. The rank comes from the opponent's remaining HP, while coins, coin bonus
	/// and battle point are all sent as 0.
	/// </summary>
	IEnumerator doMissionFailedVSDefeated() {

		this.setTimeNormal();
		
		AudioController.StopMusic(1.0f);

		updateVSPlayers();

		if(OnMissionFailed != null) OnMissionFailed();
		
		yield return new WaitForSeconds(1.0f);

		yield return StartCoroutine(GameUtil.loadUI(this,"Panel vs defeated"));
		yield return new WaitForSeconds(0.5f);
		
		
		if(OnScoreWillSubmit != null) OnScoreWillSubmit();
		
		float _playTime = 0;
		float _extra_finel_score_percent = 0;
		float _extra_final_coin_percent = 0;
		float _extra_final_exp_percent = 0;
		
		foreach(OS_SkillEffective skill in OS_SkillEffectiveManager.instance.skills) {
			if(skill.specialSkill == OS_CommanderDB.SPECIAL_SKILL.extra_score) {
				_extra_finel_score_percent += skill.skillVal;
			} else if(skill.specialSkill == OS_CommanderDB.SPECIAL_SKILL.extra_coin) {
				_extra_final_coin_percent += skill.skillVal;
			} else if(skill.specialSkill == OS_CommanderDB.SPECIAL_SKILL.extra_exp) {
				_extra_final_exp_percent += skill.skillVal;
			}
		}
		
		print("_extra_finel_score_percent "+_extra_finel_score_percent);
		print("_extra_final_coin_percent "+_extra_final_coin_percent);
		print("_extra_final_exp_percent "+_extra_final_exp_percent);
		

		bool isVictory = false;
		int _clear_rank = this.getVSClearRank(isVictory);
		int vs_battle_point = 0;
		
		GameResultInfoVS gameResultInfo 
		= new GameResultInfoVS(GameProgressManager.GetInstance().GameId
		                       , 0
		                       , 0
		                       , _clear_rank
		                       , vs_battle_point 
		                       , isVictory
		                       , this.challenger
		                       , this.challengee
		                       			,GameProgressManager.GetInstance().VSBattleResultCoinBase_Challengee);
		
		
		yield return StartCoroutine(GameResultReporter.getInstance().sendGameResult(gameResultInfo));
		
		print("destroying GameReulstInfo");
		
		Destroy(GameResultReporter.getInstance().gameObject);
		
		if(OnScoreDidSubmit != null) OnScoreDidSubmit();
		
		yield return new WaitForSeconds(0.5f);
		
		StartCoroutine(KKHomeManager.instance.showGameResult(gameResultInfo));


				// A defeat rank of -2 is negated to select "VS_BATTLE_RESULT_BODY_2" for the push
				// to the challengee.
				KakaoManager.instance.sendPushMsg(gameResultInfo.challengee.uid
                                  ,TextManager.GetText("VS_BATTLE_RESULT_TITLE_WIN")
                                  ,TextManager.GetText("VS_BATTLE_RESULT_BODY_"+((int)(_clear_rank*-1)).ToString("0"))
                    				.Replace("#CHALLENGER_NAME#", OS_Player.instance.name)
                                  ,true);
	}



	/// <summary>
	/// Adds two scores of 0 to 3, one for missed enemies and one for play time, and maps the sum of
	/// 0 to 6 onto ranks 0 to 3. For example, 1 miss against thresholds {2,4,6} gives 3, and 110 s
	/// against an estimate of 100 s gives 1, since 110 is not below 110 but is below 130. The sum
	/// of 4 gives rank 2.
	/// </summary>
	int getClearRank() {

		int clearScore = 0;
		int enemyTotal = (int)OS_Level.instance.info_enemy_count;

		print("TotalEnemiesCountInLevel:"+enemyTotal);
		print("RoundKillCount:"+OS_GameAchievementManager.instance.RoundKillCount);
		// allowedMissCount is read at indexes 0 to 2 as rising thresholds, so the level must
		// supply at least three entries.
		if(this.getMissedEnemyCnt() <= OS_Level.instance.allowedMissCount[0]) {
			clearScore += 3;
		} else if(this.getMissedEnemyCnt() <= OS_Level.instance.allowedMissCount[1]) {
			clearScore += 2;
		} else if(this.getMissedEnemyCnt() <= OS_Level.instance.allowedMissCount[2]) {
			clearScore += 1;
		} else {
			clearScore += 0;
		}

		print("clearScore1:"+clearScore);

		print("playTime:"+this.playTime);
		print("OS_Level.instance.estimatedPlaytime:"+OS_Level.instance.estimatedPlaytime);
		float estimatedPlaytime = OS_Level.instance.estimatedPlaytime;
		// The time bands are strictly under the estimate, under 110% of it, and under 130% of it.
		if(this.playTime < estimatedPlaytime) {
			clearScore += 3;
		} else if(this.playTime < estimatedPlaytime * 1.1f) {
			clearScore += 2;
		} else if(this.playTime < estimatedPlaytime * 1.3f) {
			clearScore += 1;
		} else {
			clearScore += 0;
		}

		print("clearScore2:"+clearScore);


		// Thresholds 6, 4 and 2 give ranks 3, 2 and 1; a sum of 0 or 1 gives rank 0.
		if(clearScore >= 6) {
			return 3;
		} else if(clearScore >= 4 ) {
			return 2;
		} else if(clearScore >= 2 ) {
			return 1;
		} else {
			return 0;
		}
	}

	/// <summary>
	/// The stage counts as cleared only when the editor enemy group has no children left to spawn
	/// and no live enemies remain. It needs enemySpwanGroup, which Start finds after the level
	/// load.
	/// </summary>
	public bool isStageCleared() {
		return this.enemySpwanGroup.transform.childCount == 0
				&& OS_ForcesController.instance.enemiesCount() == 0;
	}

	#region commander
	/// <summary>
	/// Set by the OnCommanderCreated event; this can differ from
	/// OS_ForcesController.instance.commander, which other methods here read instead.
	/// </summary>
	public OS_Commander commander {
		get;
		set;
	}
	OS_EditorEnemyGroup enemySpwanGroup;

	private void onCommandCreated(OS_Commander new_commander) {
		print("onCommandCreated");
		this.commander = new_commander;
	}

	/// <summary>
	/// Moves the commander toward a touch point, and only in player_arcade mode.
	/// </summary>
	public void onTouchPos(Vector3 pos) {

		if(commander != null) {
			if(commander.control_mode == OS_Commander.CONTROL_MODE.player_arcade) {
				// Lerp starts from the touch point, so a small t places the commander almost on
				// it. At 60 fps t is about 0.033, which leaves the commander 3.3% of the way back
				// toward its old position.
				this.commander.transform.position = Vector3.Lerp(pos,this.commander.transform.position, Time.deltaTime * 2);
			}
		} 
	}
	#endregion


	/// <summary>
	/// New allies are parented and positioned only while a forces commander exists. In run mode
	/// they appear near the commander's x at the camera's bottom-left y; otherwise the waypoint
	/// picks a spawn spot near the commander.
	/// </summary>
	private void onAlleyCreated(GameObject newAllies) {
		if(OS_ForcesController.instance.commander != null) {
			newAllies.transform.parent = this.alliesContainer;
			if(OS_GameUtil.isRun()) {
				float randomX = this.commander.transform.position.x + Random.Range(-0.5f,0.5f);
				float randomY = OS_GameCameraController.instance.bLeft.y;
				newAllies.transform.position = new Vector3(randomX,randomY,0);

			} else {
				newAllies.transform.position = OS_Level.instance.aiCommanderWayPoint.getAlliedSpawnLocation(OS_ForcesController.instance.commander.transform.position);	
			}
		}

		OS_LifeMover newL = newAllies.GetComponent<OS_LifeMover>();
		// Units flagged as extraUnit announce their release, with the unit name from
		// OS_UnitAbilityManager in place of "#UNIT_TYPE#".
		if(newL != null && newL.extraUnit) {
			this.hudText.Add(TextManager.GetText("INFO_UNIT_RELEASED").Replace("#UNIT_TYPE#",OS_UnitAbilityManager.instance.getUnit(newL.unitType.ToString()).unit_name)
			                 ,this.hudTextColor,1f);
		}
	}

	void HandleOnVsUnitCreated (GameObject newUnit)
	{

	}

	/// <summary>
	/// Enemies are always parented under enemyContainer, with no position change.
	/// </summary>
	private void onEnemyCreated(GameObject newEnemies) {
		newEnemies.transform.parent = this.enemyContainer;
	}

	float battleActiveTimer;
	/// <summary>
	/// Each hit restarts the 5-second battle-active window that Update counts down.
	/// </summary>
	public void onEnemyHit(OS_LifeMover m) {
		this.battleActiveTimer = 5.0f;
	}

	/// <summary>
	/// Spawns the primary commander at the commander spawn point with saved exp and special level.
	/// Unlike createCommanderNormal, it returns nothing, leaves playerControlled alone and
	/// registers no skill.
	/// </summary>
	private void createCommander() {
		string commander_id = OS_PlayerData.instance.primaryCommander;
		OS_DB_Commander db = OS_CommanderDB.instance.getDB(commander_id);
		int specialLevel = (int)OS_PlayerData.instance.getCommander(commander_id).SpecialLevelEffective;
		print(string.Format("createCommander:{0}/{1}/{2}",db.prefab_path,specialLevel,commander_id));
		GameObject ne = (GameObject)Instantiate( Resources.Load( db.prefab_path
		                                                        .Replace("Assets/Resources/","")
		                                                        .Replace(".prefab","")
		                                                        ) as GameObject
		                                        ,OS_SpawnLocations.instance.commanderSpawnLocation.position ,
		                                        OS_SpawnLocations.instance.commanderSpawnLocation.rotation);
		OS_Commander com = ne.GetComponent<OS_Commander>();
		com.exp = OS_PlayerData.instance.getCommander(commander_id).exp;
		com.special_level = specialLevel;
		com.overallLevel = specialLevel;
		com.db = db;
	}

	public void onCommanderLevelUp(OS_Commander commander) {
		print("level up ->" + commander.commander_id + " /"+ commander.commander_level);

		// Each level-up spawns a new panel showing the commander's new level.
		OS_UI_LevelUp w = OS_PrefabManager.instance.genPrefab("panel_commander_level_up",Vector3.zero).GetComponent<OS_UI_LevelUp>();
		w.lblLevel.text = commander.commander_level.ToString();
	}

	public void onPlayerLevelUp(OS_Player player) {
		print("level up ->" + player.level);
		
		// The player level-up panel shows the new level and the saved player name.
		OS_UI_PlayerLevelUp w = OS_PrefabManager.instance.genPrefab("panel_player_level_up",Vector3.zero).GetComponent<OS_UI_PlayerLevelUp>();
		w.lblLevel.text = player.level.ToString();
		w.lblPlayerName.text = OS_PlayerData.instance.playerLevel.playerName;
	}

	#region game pause menu
	/// <summary>
	/// Speed settings for Time.timeScale: 1, 1.5 and 2.
	/// </summary>
	public enum TIME_MOD {
		speed_1x, speed_1_5x, speed_2x
	}

	public void onClickGamePauseMenu() {
		StartCoroutine(this.coGamePauseMenu());
	}

	/// <summary>
	/// Shows the pause box with time stopped and waits for it to close. Time.timeScale is 0 the
	/// whole time, so nothing driven by scaled time advances until show() returns.
	/// </summary>
	IEnumerator coGamePauseMenu() {
		GameObject prefabGameOverPanel = (GameObject)Instantiate(Resources.Load("UI/panel game pause"));
		UIMCSMessageBox gameResultBox = prefabGameOverPanel.GetComponent < UIMCSMessageBox >();
		gameResultBox.gameObject.SetActive(true);
		
		// The speed before pausing is saved so that 1.5x or 2x is restored when play resumes.
		float originalTimeScale = Time.timeScale;
		Time.timeScale = 0;

		yield return StartCoroutine( gameResultBox.show() );	
		
		// A quit's result sets the normal speed itself.
		if(!this.forceQuit) Time.timeScale = originalTimeScale;
		
		gameResultBox.close();
	}

	/// <summary>
	/// Each press steps through the speeds in a cycle: 1x → 1.5x → 2x → back to 1x.
	/// </summary>
	public void OnClickTimeMod() {
		AudioController.Play("sfx_dialog_close_select");
		if(this.timeMod == TIME_MOD.speed_1x) {
			setTimeNormalHalf();
		} else if(this.timeMod == TIME_MOD.speed_1_5x) {
			setTimeNormalDouble();
		} else if(this.timeMod == TIME_MOD.speed_2x) {
			setTimeNormal();
		}
	}

	/// <summary>
	/// Raised after every speed change, including the reset to 1x that each end sequence performs.
	/// </summary>
	public static event System.Action<TIME_MOD> OnTimeModUpdated;
	TIME_MOD timeMod = TIME_MOD.speed_1x;
	/// <summary>
	/// Every end sequence and the survival/run handlers call this, so results and panels always run
	/// at normal speed.
	/// </summary>
	private void setTimeNormal() {
		this.timeMod = TIME_MOD.speed_1x;
		Time.timeScale = 1f;
		if(OnTimeModUpdated != null) OnTimeModUpdated(this.timeMod);
	}
	
	private void setTimeNormalHalf() {
		this.timeMod = TIME_MOD.speed_1_5x;
		Time.timeScale = 1.5f;
		if(OnTimeModUpdated != null) OnTimeModUpdated(this.timeMod);
	}

	private void setTimeNormalDouble() {
		this.timeMod = TIME_MOD.speed_2x;
		Time.timeScale = 2f;	
		if(OnTimeModUpdated != null) OnTimeModUpdated(this.timeMod);
	}

	#endregion
}
