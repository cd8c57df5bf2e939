using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleDebugTests : GameTest
{
	static void Dump(Transform t, string ind) { Console.WriteLine(ind + t.name + " [" + string.Join(",", t.GetComponents<Component>().Select(c => c.GetType().Name)) + "]"); foreach (Transform ch in t) Dump(ch, ind + "  "); }
	[Fact]
	public void Debug()
	{
		foreach (string k in new[]{"Commanders/commander_01","Units/marine","Units/enemy_small_tank","Bullets/ally_rifle","Pickups/coin"}) Dump(Host.LoadPrefab(k).transform, "");
		Player.Begin();
		Assert.True(RunUntil(() => Application.loadedLevelName == "title", 30f));
		LoadSceneManager.LoadLevel("home");
		Assert.True(RunUntil(() => RemoteLevelLoadManager.instance != null && RemoteLevelLoadManager.instance.isLevelSetup, 20f), Player.Screen());
		Host.Run(3f);
		Console.WriteLine(Player.Screen());
		OS_LevelResourceManager.instance.activeLevelInfo = OS_LevelResourceManager.instance.getLevelInfo("stage_1_1");
		KKHomeManager.instance.onNeedStartGame();
		Assert.True(RunUntil(() => Application.loadedLevelName == "level_game" && OS_ForcesController.instance != null && OS_ForcesController.instance.commander != null, 30f));
		Assert.True(Player.Tap("btnAutoBattle"));
		for (int i = 0; i < 30; i++)
		{
			Host.Run(3f);
			var c = OS_ForcesController.instance?.commander;
			string s = "t=" + Time.time.ToString("F0");
			if (c != null) s += " cmd " + c.transform.position + " life " + c.life + " st " + ((OS_FSM_Commander)c.fsm).state + " tgt " + (c.fsm.HuntingTarget ? c.fsm.HuntingTarget.name + c.fsm.HuntingTarget.gameObject.activeInHierarchy : "-");
			if (c != null) s += " tp " + c.TargetPosition + " v " + c.Velocity + " coll " + (((OS_FSM_Commander)c.fsm).collectingTarget ? ((OS_FSM_Commander)c.fsm).collectingTarget.name + ((OS_FSM_Commander)c.fsm).collectingTarget.position : "-");
			foreach (Transform e in OS_GameController.instance.pickupContainer) s += "\n  P " + e.name + " " + e.gameObject.activeInHierarchy + " " + e.position;
			foreach (Transform e in OS_GameController.instance.enemyContainer) s += "\n  E " + e.name + " " + e.gameObject.activeInHierarchy + " " + e.position + " " + e.GetComponent<OS_LifeMover>().life;
			foreach (Transform e in OS_GameController.instance.alliesContainer) s += "\n  A " + e.name + " " + e.gameObject.activeInHierarchy + " " + e.position + " " + e.GetComponent<OS_LifeMover>().life + " " + (e.GetComponent<OS_StackFSM>().HuntingTarget ? e.GetComponent<OS_StackFSM>().HuntingTarget.name : "-");
			Console.WriteLine(s);
			if (GameObject.Find("panel game result") != null) break;
		}
		Console.WriteLine(Player.Screen());
	}
}
