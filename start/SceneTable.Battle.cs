// The host's table, the OS battle game: the managers the lobby keeps, scene `level_game` (the battle:
// controller, spawn and pickup managers, camera, HUD), the stage scenes it loads additively by
// Level_id, the commander, unit and bullet prefabs, and the panels the battle opens.
using System;
using UnityEngine;

public static partial class SceneTable
{
	static partial void RegisterBattle()
	{
		Host.Prefabs["OS managers"] = OSManagersPrefab;
		Host.Prefabs["KakaoManager"] = () => Host.Make("KakaoManager", typeof(KakaoManager));

		Host.Scenes["level_game"] = () => LevelGame(true);
		Host.Scenes["stage_1_1"] = () => Stage(new float[] { 6f, 12f }, OS_LifeMover.ENEMY_UNIT_TYPE.enemy_marine, OS_LifeMover.ENEMY_UNIT_TYPE.enemy_small_tank);
		Host.Scenes["stage_1_2"] = () => Stage(new float[] { 5f, 10f, 15f }, OS_LifeMover.ENEMY_UNIT_TYPE.enemy_marine, OS_LifeMover.ENEMY_UNIT_TYPE.enemy_small_tank);
		// The VS field: the rival's team is the only enemy.
		Host.Scenes["stage_vs_1"] = () => Stage(new float[0]);

		Host.Prefabs["Commanders/commander_01"] = () => CommanderPrefab("commander_01");
		Host.Prefabs["Commanders/commander_02"] = () => CommanderPrefab("commander_02");
		Host.Prefabs["Units/marine"] = () => UnitPrefab("marine", OS_LifeMover.FORCE_SIDE.alley, OS_LifeMover.UNIT_TYPE.marine, 0, "rifle");
		Host.Prefabs["Units/bulldog"] = () => UnitPrefab("bulldog", OS_LifeMover.FORCE_SIDE.alley, OS_LifeMover.UNIT_TYPE.bulldog, 0, "cannon");
		Host.Prefabs["Units/enemy_marine"] = () => UnitPrefab("enemy_marine", OS_LifeMover.FORCE_SIDE.enemy, 0, OS_LifeMover.ENEMY_UNIT_TYPE.enemy_marine, "rifle");
		Host.Prefabs["Units/enemy_small_tank"] = () => UnitPrefab("enemy_small_tank", OS_LifeMover.FORCE_SIDE.enemy, 0, OS_LifeMover.ENEMY_UNIT_TYPE.enemy_small_tank, "cannon");
		foreach (string side in new string[] { "ally", "enemy" })
			foreach (string damage in new string[] { "rifle", "cannon", "commander_gun" })
			{
				string s = side, d = damage;
				Host.Prefabs["Bullets/" + s + "_" + d] = () => BulletPrefab(s, d);
			}
		Host.Prefabs["Pickups/coin"] = CoinPrefab;
		Host.Prefabs["panel_commander_level_up"] = () => LevelUpPanel("panel_commander_level_up", typeof(OS_UI_LevelUp));
		Host.Prefabs["panel_player_level_up"] = () => LevelUpPanel("panel_player_level_up", typeof(OS_UI_PlayerLevelUp));
		Host.Prefabs["hp_bar"] = () => Host.Make("hp_bar", typeof(OS_GUI_HPBar));
		Host.Prefabs["FX/fx_exclamation_bubble"] = () => Host.Make("fx_exclamation_bubble", typeof(PoolableObject), typeof(OS_BubbleObject));

		Host.Prefabs["UI/Panel mission complete"] = () => ResultCard("Panel mission complete", "Mission complete");
		Host.Prefabs["UI/Panel mission failed"] = () => ResultCard("Panel mission failed", "Mission failed");
		Host.Prefabs["UI/panel game result"] = GameResultPanel;
		RegisterBattleModes();
		RegisterBattleVS();
		RegisterTutorial();
		Host.Prefabs["UI/panel game pause"] = PausePanel;
	}

	// The pause window: Resume closes it; Quit goes to the panel's own quit handler.
	static GameObject PausePanel()
	{
		GameObject go = MessageBox("panel game pause", null, "Pause", "", "Resume", "Quit",
			typeof(UIMCSMessageBox), typeof(GamePausePanelController));
		go.GetComponent<UIMCSMessageBox>().btnNegative.GetComponent<UIButtonMessage>().functionName = "onClickGameQuit";
		Blocker(go);
		return go;
	}

	// A popup's screen-wide collider on the GUI layer, under its buttons: touches stop at the popup
	// (wide enough for a popup shown at any scale).
	static void Blocker(GameObject popup)
	{
		GameObject go = Host.Make("blocker", popup.transform, typeof(BoxCollider));
		go.layer = LayerMask.NameToLayer("GUI");
		go.GetComponent<BoxCollider>().size = new Vector3(12800f, 7200f, 1f);
	}

	// What the lobby keeps for the battle game: the level data's tables, the player's data and the
	// mode and stage of the next battle. RemoteLevelLoadManager keeps the object across scenes.
	static GameObject OSManagersPrefab()
	{
		GameObject go = Host.Make("OS managers",
			typeof(RemoteLevelLoadManager), typeof(OS_World), typeof(GameStatManager),
			typeof(OS_CommanderDB), typeof(OS_DamageManager), typeof(OS_UnitAbilityManager), typeof(OS_GameAchievementManager),
			typeof(OS_LevelConfigManager), typeof(OS_LevelResourceManager), typeof(OS_PlayerLevelDB), typeof(OS_Products),
			typeof(OS_RewardsManager), typeof(OS_SpotEventManager), typeof(CrossShockManager), typeof(BRANELOR_LoadingNotice),
			typeof(BRANELOR_ConfirmReviewManager), typeof(OS_InstructorManager), typeof(OS_TeamSlotManager), typeof(OS_UnitRankManager),
			typeof(OS_PlayerStageClearLogManager), typeof(OS_TeamManager), typeof(OS_RequestCommander), typeof(OS_PlayerCoachManager),
			typeof(OS_Player), typeof(OS_PlayerData), typeof(BRANELORLeaderboard));
		go.GetComponent<OS_RewardsManager>().server_key = "rewards";
		// The review prompt after a result: at the fifth round and every fifth after, past ten minutes of play.
		go.GetComponent<BRANELOR_ConfirmReviewManager>().confirmReviewEveryRound = 5;
		go.GetComponent<BRANELOR_ConfirmReviewManager>().startConfirmReviewAfterPlayTimeInSec = 600f;
		go.GetComponent<OS_PlayerCoachManager>().userprefs = Array.ConvertAll(new string[] { "TUTORIAL_FINISHED", "AUTO_BATTLE_INSTRUCTION",
			"FIREND_HELP", "UNIT_LOCKED_INSTRUCTION", "REQUEST_COMMANDER_INSTRUCTION", "SURVIVAL_PLAYED", "INVITE_FRIEND_FOR_REWARD" }, k => new userpref { key = k });
		// Until the level data comes (the sign-in answer is synced before it).
		go.GetComponent<OS_PlayerLevelDB>().exps = new float[] { 0f, 100f, 300f, 600f, 1000f };
		OS_PickupDropChanceManager drops = Host.Make("drops", go.transform, typeof(OS_PickupDropChanceManager)).GetComponent<OS_PickupDropChanceManager>();
		drops.items = new System.Collections.Generic.List<OS_ItemDrop>();
		foreach (string item in new string[] { "coin", "hp", "cp", "allies_box" })
			drops.items.Add(new OS_ItemDrop { item = item });
		return go;
	}

	// The battle scene; the stage and run battles (not the tutorial) hold the operator's coaches.
	static OS_GameController LevelGame(bool coaches = false)
	{
		Transform anchor = UIRoot();
		GameObject go = Host.Make("GameController", typeof(OS_GameController), typeof(OS_ControlInput), typeof(OS_SkillEffectiveManager),
			typeof(OS_ForcesController), typeof(OS_EffectManager), typeof(OS_PrefabManager), typeof(HUDText));
		OS_GameController gc = go.GetComponent<OS_GameController>();
		gc.enemyContainer = Host.Make("enemyContainer").transform;
		// Allies more than 10 units behind the commander are put back beside him, checked once a second.
		gc.alliesContainer = Host.Make("alliesContainer", typeof(OS_AllyPosition)).transform;
		gc.pickupContainer = Host.Make("pickupContainer").transform;
		Host.Make("playerBullets").tag = "TAG_PLAYER_BULLETS_CONTAINER";
		Host.Make("enemyBullets").tag = "TAG_ENEMY_BULLETS_CONTAINER";
		gc.hudText = go.GetComponent<HUDText>();
		gc.hudTextColor = Color.white;
		go.GetComponent<OS_PrefabManager>().prefabs = new SpawnInfo[] {
			new SpawnInfo { key = "hp_bar", spawnPrefab = Host.LoadPrefab("hp_bar") },
			new SpawnInfo { key = "panel_commander_level_up", spawnPrefab = Host.LoadPrefab("panel_commander_level_up") },
			new SpawnInfo { key = "panel_player_level_up", spawnPrefab = Host.LoadPrefab("panel_player_level_up") } };

		GameObject spawner = Host.Make("SpawnManager", typeof(OS_SpawnManager));
		OS_SpawnManager spawn = spawner.GetComponent<OS_SpawnManager>();
		spawn.alliesSpawnInfo = Spawns("marine", "bulldog");
		spawn.enemiesSpawnInfo = Spawns("enemy_marine", "enemy_small_tank");
		spawn.vs2PSpawnInfo = new SpawnInfo[0];

		OS_PickupManager pickups = Host.Make("PickupManager", typeof(OS_PickupManager)).GetComponent<OS_PickupManager>();
		pickups.pickupParent = gc.pickupContainer;
		pickups.pickups = new PickeUpInfo[] { new PickeUpInfo { key = "coin", prefab = Host.LoadPrefab("Pickups/coin").GetComponent<PoolableObject>(), parent = gc.pickupContainer, fx_snd = "" } };

		GameObject cam = Host.Make("GameCamera", typeof(Camera), typeof(OS_GameCameraController));
		cam.GetComponent<Camera>().orthographicSize = 5f;
		OS_GameCameraController cc = cam.GetComponent<OS_GameCameraController>();
		cc.gameMainCamera = cam.GetComponent<Camera>();
		cc.followSpeed = 2f;
		cc.lookAheadDistance = 2f;
		cc.allowedGoBackDistance = 5f;
		cc.genAheadDistance = 4f;
		gc.gameMainCam = cam.GetComponent<Camera>();
		// NGUI's camera (its near plane behind the UI): a touch on a GUI-layer collider stays off the field.
		gc.gameGUICam = anchor.parent.GetComponent<Camera>();
		gc.gameGUICam.nearClipPlane = -10f;

		OS_SpawnLocations locations = Host.Make("SpawnLocations", typeof(OS_SpawnLocations)).GetComponent<OS_SpawnLocations>();
		locations.commanderSpawnLocation = Host.Make("commander_1p", locations.transform).transform;
		locations.vs2PCommanderSpawnLocation = Host.Make("commander_2p", locations.transform).transform;
		locations.vs2PCommanderSpawnLocation.position = new Vector3(0f, 14f, 0f);

		// The HUD: a summon button per unit, auto battle, the touched enemy, speed and pause.
		UIPanel hud = Panel("panel hud", anchor);
		GameObject buttons = Host.Make("spawn buttons", hud.transform, typeof(OS_SpawnGUIControl), typeof(OS_AutoControlSpawnBtn));
		SpawnButton("btnSpawn_marine", buttons.transform, OS_LifeMover.UNIT_TYPE.marine, 1f);
		SpawnButton("btnSpawn_bulldog", buttons.transform, OS_LifeMover.UNIT_TYPE.bulldog, 2f);
		GameObject auto = Host.Make("btnAutoBattle", hud.transform, typeof(BoxCollider), typeof(UIToggle), typeof(OS_AutoBattleBtn));
		auto.GetComponent<UIToggle>().onChange.Add(new EventDelegate(auto.GetComponent<OS_AutoBattleBtn>(), "onToggleAutoBattle"));
		Label("Label", auto.transform, "Auto");
		// The operator's coaches the battle runs a second in: auto battle at its toggle, a locked
		// unit at its button, and the lobby's suggestions.
		if (coaches)
		{
			Coach(auto, typeof(MCSUI_INGAME_COACH_AutoBattle), "COACH_AUTO_BATTLE", auto.transform);
			foreach (OS_SpawnButton b in buttons.GetComponentsInChildren<OS_SpawnButton>())
				Coach(b.gameObject, typeof(MCSUI_INGAME_COACH_LockedUnit), "COACH_LOCKED_UNIT", b.transform);
			GameObject suggestions = Host.Make("MCSUI_INGAME_COACH", hud.transform);
			Coach(suggestions, typeof(MCSUI_INGAME_COACH_survival), "COACH_SURVIVAL", null);
			Coach(suggestions, typeof(MCSUI_INGAME_COACH_1vs1), "COACH_1VS1", null);
			Coach(suggestions, typeof(MCSUI_INGAME_COACH_CommanderSpecialLevelZero), "COACH_COMMANDER_SPECIAL_LEVEL", null);
			Coach(suggestions, typeof(MCSUI_INGAME_COACH_UnitCntTooSmall), "COACH_UNIT_COUNT", null);
		}
		// The enemy a touch picked (OS_ControlInput): its name, life and bar, hidden once it is gone.
		OS_EnemyStatPanel stat = Host.Make("enemy stat", hud.transform, typeof(OS_EnemyStatPanel)).GetComponent<OS_EnemyStatPanel>();
		stat.panelContents = Panel("panel enemy stat", stat.transform);
		stat.lblUnitName = Label("lblUnitName", stat.panelContents.transform, "");
		stat.hpLabel = Label("hpLabel", stat.panelContents.transform, "");
		stat.hpbar = Host.Make("hpbar", stat.panelContents.transform, typeof(UISlider)).GetComponent<UISlider>();
		Button("btnSpeed", hud.transform, go, "OnClickTimeMod", "Speed");
		Button("btnPause", hud.transform, go, "onClickGamePauseMenu", "Pause");
		return gc;
	}

	static void Coach(GameObject go, Type type, string textKey, Transform target)
	{
		MCSUI_INGAME_COACH coach = (MCSUI_INGAME_COACH)go.AddComponent(type);
		coach.text_key = textKey;
		coach.targetTransform = target;
	}

	// A level-up notice, pooled: its level (and the player's name) shown for a while.
	static GameObject LevelUpPanel(string name, Type panel)
	{
		GameObject go = Host.Make(name, typeof(PoolableObject), typeof(UIPanel), panel);
		Host.Set(go.GetComponent(panel), "lblLevel", Label("lblLevel", go.transform, ""));
		if (panel == typeof(OS_UI_PlayerLevelUp))
			go.GetComponent<OS_UI_PlayerLevelUp>().lblPlayerName = Label("lblPlayerName", go.transform, "");
		return go;
	}

	static SpawnInfo[] Spawns(params string[] keys)
	{
		return Array.ConvertAll(keys, k => new SpawnInfo { key = k, spawnPrefab = Host.LoadPrefab("Units/" + k) });
	}

	// Auto battle summons the ready button of the highest priority (the first button when none is).
	static void SpawnButton(string name, Transform parent, OS_LifeMover.UNIT_TYPE type, float priority = 0f)
	{
		GameObject go = Host.Make(name, parent, typeof(BoxCollider), typeof(UIButtonMessage), typeof(OS_SpawnButton));
		OS_SpawnButton b = go.GetComponent<OS_SpawnButton>();
		b.alliesType = type;
		b.autoSpawnPriority = priority;
		b.foreground = Sprite("foreground", go.transform, "u_" + type);
		Sprite("frame", b.foreground.transform, "frame_png");
		b.background = Sprite("background", go.transform, "u_" + type + "_b");
		b.locked = Sprite("locked", go.transform, "");
		b.lblCnt = Label("lblCnt", go.transform, "");
		b.lblPrice = Label("lblPrice", go.transform, "");
		go.GetComponent<UIButtonMessage>().functionName = "onClickSpawn";
	}

	// A stage: the path the AI commander walks up, and one enemy group per row ahead.
	static void Stage(float[] rows, params OS_LifeMover.ENEMY_UNIT_TYPE[] enemies)
	{
		Transform groups = Field(60f, 4, 4f);
		for (int r = 0; r < rows.Length; r++)
			EnemyRow("group" + r, rows[r], enemies[r % enemies.Length]).transform.SetParent(groups, false);
	}

	// A battle's field: the level with the AI commander's waypoints up it (the last at points * step),
	// the map the units walk, and the enemy group its rows go in.
	static Transform Field(float estimatedPlaytime, int points, float step)
	{
		OS_Level level = Host.Make("Level", typeof(OS_Level)).GetComponent<OS_Level>();
		level.estimatedPlaytime = estimatedPlaytime;
		level.aiCommanderWayPoint = Host.Make("waypoints", level.transform, typeof(OS_AICommanderWayPoint)).GetComponent<OS_AICommanderWayPoint>();
		for (int i = 0; i <= points; i++)
			Host.Make("point" + i, level.aiCommanderWayPoint.transform).transform.position = new Vector3(0f, i * step, 0f);
		Host.Make("PolyNav2D", typeof(PolyNav2D));
		return Host.Make("EnemyGroup", typeof(OS_EditorEnemyGroup)).transform;
	}

	// A commander as its prefab_path names it: the mover, its state machine, its map agent, a body and a gun.
	static GameObject CommanderPrefab(string id)
	{
		GameObject go = Host.Make(id, typeof(CircleCollider2D), typeof(OS_Commander), typeof(OS_FSM_Commander), typeof(PolyNavAgent));
		go.GetComponent<PolyNavAgent>().maxSpeed = 2f;
		go.GetComponent<PolyNavAgent>().rotateTransform = true;
		go.layer = LayerMask.NameToLayer("ALLIED_FORCES");
		OS_Commander c = go.GetComponent<OS_Commander>();
		c.commander_id = id;
		c.forceSide = OS_LifeMover.FORCE_SIDE.alley;
		c.steeringInfo = new SteeringInfo { max_speed = 2f, mass = 1f, maxSteeringForce = 4f };
		c.seekInfo = new SeekInfo { slowRadius = 1f };
		c.sightDistance = 6f;
		c.rankIcons = new string[] { "rank_0", "rank_1", "rank_2", "rank_3", "rank_4", "rank_5", "rank_6", "rank_7" };
		c.weapons = new OS_Weapon[] { Weapon(go.transform, "ally", "commander_gun", 0.5f, 4f) };
		c.canFireWhileMoving = true;
		c.canTakePickups = true;
		go.GetComponent<OS_FSM_Commander>().mover = c;
		Aim(c.weapons[0], go.GetComponent<OS_FSM_Commander>());
		Host.LeaveUnset(go.GetComponent<OS_FSM_Commander>(), "huntingTargetLifeMover", "collectingTarget", "opponentContainer");
		return go;
	}

	static GameObject UnitPrefab(string key, OS_LifeMover.FORCE_SIDE side, OS_LifeMover.UNIT_TYPE type, OS_LifeMover.ENEMY_UNIT_TYPE enemyType, string damage)
	{
		GameObject go = Host.Make(key, typeof(PoolableObject), typeof(CircleCollider2D), typeof(OS_Follower), typeof(OS_FSM_Marine));
		bool ally = side == OS_LifeMover.FORCE_SIDE.alley;
		go.layer = LayerMask.NameToLayer(ally ? "ALLIED_FORCES" : "ENEMY_FORCES");
		go.GetComponent<CircleCollider2D>().radius = 0.3f;
		OS_Follower f = go.GetComponent<OS_Follower>();
		f.forceSide = side;
		f.unitType = type;
		f.enemyUnitType = enemyType;
		if (enemyType == OS_LifeMover.ENEMY_UNIT_TYPE.enemy_small_tank || type == OS_LifeMover.UNIT_TYPE.bulldog)
			f.damagable_type = OS_LifeMover.DAMAGABLE_TYPE.ground_mechanic;
		f.steeringInfo = new SteeringInfo { max_speed = 1.5f, mass = 1f, maxSteeringForce = 4f };
		f.seekInfo = new SeekInfo { slowRadius = 1f };
		f.sightDistance = 5f;
		f.rankIcons = new string[] { "rank_0", "rank_1", "rank_2", "rank_3", "rank_4", "rank_5", "rank_6", "rank_7" };
		f.weapons = new OS_Weapon[] { Weapon(go.transform, ally ? "ally" : "enemy", damage, ally ? 0.5f : 1f, 3f) };
		go.GetComponent<OS_FSM_Marine>().follower = f;
		Aim(f.weapons[0], go.GetComponent<OS_FSM_Marine>());
		Host.LeaveUnset(go.GetComponent<OS_FSM_Marine>(), "huntingTargetLifeMover");
		return go;
	}

	// The gun turns to the hunted target, so shots fly at it whatever the unit's heading.
	static void Aim(OS_Weapon weapon, OS_StackFSM fsm)
	{
		OS_RotateToTarget aim = weapon.gameObject.AddComponent<OS_RotateToTarget>();
		aim.fsm = fsm;
		aim.speed = 10f;
	}

	static OS_Weapon Weapon(Transform parent, string side, string damage, float interval, float range)
	{
		OS_Weapon w = Host.Make("weapon", parent, typeof(OS_Weapon)).GetComponent<OS_Weapon>();
		w.bulletPrefab = Host.LoadPrefab("Bullets/" + side + "_" + damage);
		w.interval_max = interval;
		w.fireRange = range;
		w.weaponType = OS_Weapon.WEAPON_TYPE.forward;
		w.fsm = parent.GetComponent<OS_StackFSM>();
		return w;
	}

	// A shot on its side's bullet layer, so it meets only the other side (the project's layer matrix).
	static GameObject BulletPrefab(string side, string damage)
	{
		GameObject go = Host.Make("bullet_" + damage, typeof(PoolableObject), typeof(CircleCollider2D), typeof(OS_Bullet));
		go.tag = "TAG_BULLET";
		go.layer = LayerMask.NameToLayer(side == "ally" ? "ALLIED_BULLETS" : "ENEMY_BULLETS");
		CircleCollider2D c = go.GetComponent<CircleCollider2D>();
		c.isTrigger = true;
		c.radius = 0.1f;
		OS_Bullet b = go.GetComponent<OS_Bullet>();
		b.damageID = damage;
		b.speed = 10f;
		b.lifeTime = 1f;
		return go;
	}

	static GameObject CoinPrefab()
	{
		GameObject go = Host.Make("coin", typeof(PoolableObject), typeof(CircleCollider2D), typeof(OS_ItemCoin));
		go.tag = "TAG_PICKUPS_COIN";
		go.GetComponent<CircleCollider2D>().isTrigger = true;
		return go;
	}

	// A title card that plays and goes (GameUtil.loadUI waits until it has gone).
	static GameObject ResultCard(string name, string title)
	{
		GameObject go = Host.Make(name, typeof(UIPanel), typeof(DelayDestroy));
		go.GetComponent<DelayDestroy>().destroyTime = 1.5f;
		Label("lblTitle", go.transform, title);
		return go;
	}

	static GameObject GameResultPanel()
	{
		GameObject root = MessageBox("panel game result", null, "Result", "", null, null, typeof(UIMCSMessageBox), typeof(GameResultPanelController));
		ResultButtons(root, root.GetComponent<GameResultPanelController>());
		return root;
	}
}
