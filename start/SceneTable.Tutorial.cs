// The host's table, the OS battle game's tutorial (scene `level_tutorial`, opened by the splash on a
// first start): the battle scene with the tutorial controller, its own stage and enemy groups, the
// skip button, and the title cards, radio dialogs and mission panels the tutorial opens.
using System;
using UnityEngine;

public static partial class SceneTable
{
	static void RegisterTutorial()
	{
		Host.Scenes["level_tutorial"] = LevelTutorial;

		Host.Prefabs["Units/minigun"] = () => UnitPrefab("minigun", OS_LifeMover.FORCE_SIDE.alley, OS_LifeMover.UNIT_TYPE.minigun, 0, "rifle");
		Host.Prefabs["Units/mistral"] = () => UnitPrefab("mistral", OS_LifeMover.FORCE_SIDE.alley, OS_LifeMover.UNIT_TYPE.mistral, 0, "rifle");
		Host.Prefabs["Units/paladin"] = () => UnitPrefab("paladin", OS_LifeMover.FORCE_SIDE.alley, OS_LifeMover.UNIT_TYPE.paladin, 0, "cannon");
		Host.Prefabs["Units/enemy_queen"] = () => UnitPrefab("enemy_queen", OS_LifeMover.FORCE_SIDE.enemy, 0, OS_LifeMover.ENEMY_UNIT_TYPE.enemy_queen, "rifle");
		Host.Prefabs["Units/enemy_scorpion"] = () => UnitPrefab("enemy_scorpion", OS_LifeMover.FORCE_SIDE.enemy, 0, OS_LifeMover.ENEMY_UNIT_TYPE.enemy_scorpion, "rifle");
		Host.Prefabs["Tutorial/scorpion_infinite_gen"] = () => EnemyRow("scorpion_infinite_gen", 84f, OS_LifeMover.ENEMY_UNIT_TYPE.enemy_scorpion, OS_LifeMover.ENEMY_UNIT_TYPE.enemy_scorpion);

		Host.Prefabs["UI/Panel z Tutorial Title (intro)"] = () => TitleCard("Panel z Tutorial Title (intro)", typeof(OS_TitleIntro), true);
		Host.Prefabs["UI/Panel z Tutorial Title (outro)"] = () => TitleCard("Panel z Tutorial Title (outro)", typeof(OS_TitleOutro), false);
		Host.Prefabs["UI/Panel z Comm Commander"] = () => RadioDialog("Panel z Comm Commander", "btnCommanderNext");
		Host.Prefabs["UI/Panel z Comm Commander (middle)"] = () => RadioDialog("Panel z Comm Commander (middle)", "btnCommanderNext");
		Host.Prefabs["UI/Panel z Comm Oper"] = () => RadioDialog("Panel z Comm Oper", "btnOperNext", typeof(OS_CommDialogOperator));
		Host.Prefabs["UI/Panel z Comm Oper (middle)"] = () => RadioDialog("Panel z Comm Oper (middle)", "btnOperNext", typeof(OS_CommDialogOperator));
		Host.Prefabs["UI/Panel z Tutorial mission"] = MissionPanel;
		Host.Prefabs["UI/Panel z Tutorial mission coach arrow up"] = () => MessageBox("Panel z Tutorial mission coach arrow up", null, "", "", null, null);
	}

	static void LevelTutorial()
	{
		// The managers the lobby keeps, made here on a first start, with the player's units as the
		// tutorial finds them (the preset sets their counts) and the built-in level's tables.
		if (GameObject.Find("OS managers") == null)
		{
			GameObject managers = UnityEngine.Object.Instantiate(Host.LoadPrefab("OS managers"));
			managers.name = "OS managers";
			OS_PlayerData data = managers.GetComponent<OS_PlayerData>();
			data.inventoryUnits = Array.ConvertAll(new string[] { "marine", "bulldog", "mistral", "minigun", "paladin" }, id => new OS_PD_UnitLevel { unit_id = id });
			data.tutorialPreset.commanderInfo = new OS_PD_CommanderInfo { commander_id = "commander_01", exp = 1000f };
		}

		OS_GameController gc = LevelGame();
		OS_SpawnManager spawn = GameObject.Find("SpawnManager").GetComponent<OS_SpawnManager>();
		spawn.alliesSpawnInfo = Spawns("marine", "bulldog", "mistral", "minigun", "paladin");
		spawn.enemiesSpawnInfo = Spawns("enemy_marine", "enemy_queen", "enemy_scorpion");
		Transform buttons = GameObject.Find("spawn buttons").transform;
		SpawnButton("btnSpawn_mistral", buttons, OS_LifeMover.UNIT_TYPE.mistral);
		SpawnButton("btnSpawn_minigun", buttons, OS_LifeMover.UNIT_TYPE.minigun);
		SpawnButton("btnSpawn_paladin", buttons, OS_LifeMover.UNIT_TYPE.paladin);

		// The stage: a first row of marines, the queen at the top, a wall until twenty are summoned.
		Transform groups = Field(180f, 8, 10f);
		EnemyRow("group0", 6f, OS_LifeMover.ENEMY_UNIT_TYPE.enemy_marine).transform.SetParent(groups, false);
		EnemyRow("queen", 82f, OS_LifeMover.ENEMY_UNIT_TYPE.enemy_queen).transform.SetParent(groups, false);
		GameObject wall = Host.Make("missionBoundWall", typeof(BoxCollider2D), typeof(OS_TutorialMissionBound));
		wall.layer = LayerMask.NameToLayer("WALL");
		wall.transform.position = new Vector3(0f, 20f, 0f);
		wall.GetComponent<BoxCollider2D>().size = new Vector2(20f, 1f);

		OS_TutorialController t = Host.Make("TutorialController", typeof(OS_TutorialController)).GetComponent<OS_TutorialController>();
		t.autoControlPanel = GameObject.Find("btnAutoBattle");
		t.scorpion_infinite_gen = Host.LoadPrefab("Tutorial/scorpion_infinite_gen");
		t.missionBoundWall = wall;
		t.titleScene = "title";

		UI_SkipTutorialCoach skip = Host.Make("skip tutorial", GameObject.Find("panel hud").transform, typeof(UI_SkipTutorialCoach)).GetComponent<UI_SkipTutorialCoach>();
		skip.contents = Host.Make("contents", skip.transform);
		Button("btnSkipTutorial", skip.contents.transform, skip.gameObject, "onClickSkip", "Skip tutorial");
	}

	// A row of enemy placements, made when the camera comes near (or at once by genEnemyGroup).
	static GameObject EnemyRow(string name, float y, params OS_LifeMover.ENEMY_UNIT_TYPE[] enemies)
	{
		GameObject row = Host.Make(name, typeof(OS_DummyEnemyGroup));
		row.transform.position = new Vector3(0f, y, 0f);
		for (int i = 0; i < enemies.Length; i++)
		{
			GameObject dummy = Host.Make("dummy", row.transform, typeof(OS_DummyEnemy));
			dummy.transform.localPosition = new Vector3(i * 1.5f - (enemies.Length - 1) * 0.75f, 0f, 0f);
			dummy.GetComponent<OS_DummyEnemy>().enemyUnitType = enemies[i];
		}
		return row;
	}

	// A title card over the battle: the screen panel that fades, the caption panel, the title,
	// caption and body lines, and the script that plays it.
	static GameObject TitleCard(string name, Type script, bool startFadeOut)
	{
		GameObject go = MessageBox(name, null, "", "", null, null, typeof(UIMCSMessageBox), typeof(OS_TutorialTitleTransition), script);
		OS_TutorialTitleTransition t = go.GetComponent<OS_TutorialTitleTransition>();
		t.pnl = go.GetComponent<UIPanel>();
		t.captionPnl = Panel("captionPnl", go.transform);
		t.lblTitle = Label("lblCardTitle", t.captionPnl.transform, "");
		t.lblCaption = Label("lblCardCaption", t.captionPnl.transform, "");
		t.lblBody = Label("lblCardBody", t.captionPnl.transform, "");
		t.startFadeOut = startFadeOut;
		Blocker(go);
		return go;
	}

	// A radio message from the commander or the operator, closed by its next button.
	static GameObject RadioDialog(string name, string next, params Type[] extra)
	{
		Type[] scripts = new Type[extra.Length + 1];
		scripts[0] = typeof(UIMCSMessageBox);
		extra.CopyTo(scripts, 1);
		GameObject go = MessageBox(name, null, "", "", null, null, scripts);
		Sprite("face", go.transform, "commander_face");
		if (go.GetComponent<OS_CommDialogOperator>() != null)
			go.GetComponent<OS_CommDialogOperator>().face = go.transform.Find("face").GetComponent<UISprite>();
		Button(next, go.transform, go, "onClickBtnPositive", "Next");
		return go;
	}

	static GameObject MissionPanel()
	{
		GameObject go = MessageBox("Panel z Tutorial mission", null, "", "", null, null, typeof(UIMCSMessageBox), typeof(Animator), typeof(OS_TutorialMissionPanel));
		go.GetComponent<OS_TutorialMissionPanel>().sfx_clear = "sfx_mission_clear";
		return go;
	}
}
