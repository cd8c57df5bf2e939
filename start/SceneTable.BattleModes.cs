// The host's table, the OS battle game's other modes: survival (its controller and stage) and the run
// (scene `level_game_run`, its chunks).
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class SceneTable
{
	static void RegisterBattleModes()
	{
		Host.Prefabs["System/SurvivalController"] = SurvivalController;
		Host.Prefabs["UI/Panel survival complete"] = () => ResultCard("Panel survival complete", "Survival over");
		Host.Scenes["stage_survival_1"] = SurvivalStage;

		Host.Scenes["level_game_run"] = LevelGameRun;
		Host.Prefabs["Run/chunk_a"] = () => RunChunk("chunk_a");
		Host.Prefabs["Run/chunk_b"] = () => RunChunk("chunk_b");
		Host.Prefabs["Run/edge"] = () => Host.Make("edge");
		Host.Prefabs["UI/Panel run complete"] = () => ResultCard("Panel run complete", "Run over");
	}

	// Waves that grow until the commander falls: a marine first, then tanks at higher levels.
	static GameObject SurvivalController()
	{
		GameObject go = Host.Make("SurvivalController", typeof(OS_SurvivalController));
		OS_SurvivalController s = go.GetComponent<OS_SurvivalController>();
		s.squads = Squads();
		s.wavesInfo = Waves(3, 1);
		return go;
	}

	static List<OS_SurvivalEnemySquad> Squads()
	{
		OS_LifeMover.ENEMY_UNIT_TYPE marine = OS_LifeMover.ENEMY_UNIT_TYPE.enemy_marine, tank = OS_LifeMover.ENEMY_UNIT_TYPE.enemy_small_tank;
		return new List<OS_SurvivalEnemySquad> {
			new OS_SurvivalEnemySquad { members = new List<OS_LifeMover.ENEMY_UNIT_TYPE> { marine }, minWaveIndex = 0 },
			new OS_SurvivalEnemySquad { members = new List<OS_LifeMover.ENEMY_UNIT_TYPE> { marine, tank }, minWaveIndex = 1 },
			new OS_SurvivalEnemySquad { members = new List<OS_LifeMover.ENEMY_UNIT_TYPE> { tank, tank, tank }, minWaveIndex = 2 } };
	}

	static List<OS_SurvivalWaveInfo> Waves(int count, int first)
	{
		List<OS_SurvivalWaveInfo> waves = new List<OS_SurvivalWaveInfo>();
		for (int i = 0; i < count; i++)
			waves.Add(new OS_SurvivalWaveInfo { genCnt = first + i * 3, minCnt = i, genInterval = 0.5f, squadGenInterval = 1f, unitLevel = i, unitLevelRandom = 1 });
		return waves;
	}

	// The survival stage: the AI commander's path and the spots the waves come from.
	static void SurvivalStage()
	{
		Stage(new float[0]);
		GameObject spots = Host.Make("SurvivalSpawnLocations", typeof(OS_SurvivalSpawnLocations));
		foreach (float x in new float[] { -3f, 3f })
			Host.Make("dummy", spots.transform, typeof(OS_DummyEnemy)).transform.position = new Vector3(x, 10f, 0f);
	}

	// The run: the battle scene with no stage; the run controller lays chunks ahead of the
	// commander, and what falls behind the camera is cleared.
	static void LevelGameRun()
	{
		OS_GameController gc = LevelGame(true);
		gc.alliesContainer.gameObject.AddComponent<OS_OutOfBoundsDestroyer>();
		gc.enemyContainer.gameObject.AddComponent<OS_OutOfBoundsEnemyDestroyer>();
		OS_RunController run = Host.Make("RunController", typeof(OS_RunController)).GetComponent<OS_RunController>();
		run.chunkLength = 30f;
		run.changeThemeEvery = 2;
		run.chunkThemeInfo = new ChunkThemeInfo[] {
			new ChunkThemeInfo { chunkPrefab = Prefabs("Run/chunk_a") }, new ChunkThemeInfo { chunkPrefab = Prefabs("Run/chunk_b") } };
		run.edgesBetweenTheme = Prefabs("Run/edge");
		run.squads = Squads();
		run.wavesInfo = Waves(10, 3);
	}

	// A stretch of the run: its map, the path the AI commander walks and two groups of spawn points.
	static GameObject RunChunk(string name)
	{
		GameObject go = Host.Make(name, typeof(OS_Run_Chunk), typeof(PolyNav2D), typeof(OS_Level));
		OS_Level level = go.GetComponent<OS_Level>();
		level.aiCommanderWayPoint = Host.Make("waypoints", go.transform, typeof(OS_AICommanderWayPoint)).GetComponent<OS_AICommanderWayPoint>();
		for (int i = 0; i < 6; i++)
			Host.Make("point" + i, level.aiCommanderWayPoint.transform).transform.localPosition = new Vector3(0f, i * 6f, 0f);
		foreach (float y in new float[] { 10f, 25f })
		{
			GameObject group = Host.Make("group", go.transform, typeof(OS_DummyEnemyGroupRun));
			group.transform.localPosition = new Vector3(0f, y, 0f);
			foreach (float x in new float[] { -3f, 3f })
				Host.Make("dummy", group.transform, typeof(OS_DummyEnemy)).transform.localPosition = new Vector3(x, 0f, 0f);
		}
		return go;
	}
}
