// The host's table, the OS battle game's VS: the lobby's VS panel (team grid, stock, opponent search),
// the VS cut-in that covers the load, the rival side's prefabs in `level_game` and the VS result cards.
using System;
using UnityEngine;

public static partial class SceneTable
{
	static void RegisterBattleVS()
	{
		Host.Prefabs["UI/panel vs battle"] = VSBattlePanel;
		Host.Prefabs["vs team cell"] = () => VSCell("vs team cell");
		Host.Prefabs["vs portrait"] = () => Sprite("vs portrait", null, "").gameObject;
		Host.Prefabs["VSSceneLoadingEffector"] = VSLoadingEffector;

		// The rival's commanders and units: on the enemy's layer, firing the enemy's shots, and counted on
		// a kill as the enemy type whose drops and score they give.
		Host.Prefabs["Commanders/commander_01_2p"] = () => Commander2P("commander_01");
		Host.Prefabs["Commanders/commander_02_2p"] = () => Commander2P("commander_02");
		Host.Prefabs["Units/vs2p_marine"] = () => UnitPrefab("vs2p_marine", OS_LifeMover.FORCE_SIDE.enemy, OS_LifeMover.UNIT_TYPE.marine, OS_LifeMover.ENEMY_UNIT_TYPE.enemy_marine, "rifle");
		Host.Prefabs["Units/vs2p_bulldog"] = () => UnitPrefab("vs2p_bulldog", OS_LifeMover.FORCE_SIDE.enemy, OS_LifeMover.UNIT_TYPE.bulldog, OS_LifeMover.ENEMY_UNIT_TYPE.enemy_small_tank, "cannon");
		Action game = Host.Scenes["level_game"];
		Host.Scenes["level_game"] = () =>
		{
			game();
			GameObject.Find("SpawnManager").GetComponent<OS_SpawnManager>().vs2PSpawnInfo = Array.ConvertAll(new string[] { "marine", "bulldog" },
				k => new SpawnInfo { key = k, spawnPrefab = Host.LoadPrefab("Units/vs2p_" + k) });
		};

		Host.Prefabs["UI/Panel vs victory"] = () => ResultCard("Panel vs victory", "Victory");
		Host.Prefabs["UI/Panel vs defeated"] = () => ResultCard("Panel vs defeated", "Defeated");
	}

	// The VS panel: the team (a tap takes a member out), the stock (a tap puts one in), the opponent with
	// its paid search, and start and close.
	static GameObject VSBattlePanel()
	{
		GameObject root = MessageBox("panel vs battle", null, "1 vs 1", "", "Start", "Close", typeof(UIMCSMessageBox), typeof(MCSVSBattlePanelController));
		MCSVSBattlePanelController c = root.GetComponent<MCSVSBattlePanelController>();
		root.GetComponent<UIMCSMessageBox>().btnPositive.GetComponent<UIButtonMessage>().functionName = "onGameStart";
		root.GetComponent<UIMCSMessageBox>().btnNegative.GetComponent<UIButtonMessage>().functionName = "onClickClose";

		c.gridTeam = Host.Make("gridTeam", root.transform, typeof(UITable), typeof(UIMCS_VSTeamTable)).GetComponent<UIMCS_VSTeamTable>();
		c.gridTeam.cellPrefab = Host.LoadPrefab("vs team cell");
		c.gridStock = Host.Make("gridStock", root.transform, typeof(UITable), typeof(UIMCS_VSTeamSockTable)).GetComponent<UIMCS_VSTeamSockTable>();
		c.gridStock.cellPrefab = Host.LoadPrefab("vs team cell");

		OS_VSOpponentPanel o = Host.Make("opponentPanel", root.transform, typeof(OS_VSOpponentPanel)).GetComponent<OS_VSOpponentPanel>();
		c.opponentPanel = o;
		o.playerProfilePanel = ProfilePanel("profile", o.transform);
		o.lblLevel = Label("lblLevel", o.transform, "");
		o.lblUnitCnt = Label("lblUnitCnt", o.transform, "");
		o.lblWinRate = Label("lblWinRate", o.transform, "");
		o.lblEstimatePower = Label("lblEstimatePower", o.transform, "");
		GameObject peek = Button("btnPeek", o.transform, o.gameObject, "onClickRetrieveVSInfo", "").gameObject;
		o.btnPeek = peek.AddComponent<UIMCS_TimedUpgradePriceBtn>();
		o.btnPeek.lblTitle = peek.GetComponentInChildren<UILabel>();
		o.btnPeek.lblPrice = Label("lblPrice", peek.transform, "");
		o.btnPeek.lblTime = Label("lblTime", peek.transform, "");
		return root;
	}

	static GameObject VSCell(string name)
	{
		GameObject go = Host.Make(name, typeof(BoxCollider), typeof(UISprite));
		Label("Label", go.transform, "");
		return go;
	}

	static OS_PlayerProfilePanel ProfilePanel(string name, Transform parent)
	{
		OS_PlayerProfilePanel p = Host.Make(name, parent, typeof(OS_PlayerProfilePanel)).GetComponent<OS_PlayerProfilePanel>();
		p.lblName = Label("lblName", p.transform, "");
		p.lblLevel = Label("lblLevel", p.transform, "");
		return p;
	}

	// The VS cover: both players' profiles and team portraits; its cut-in clip calls the scene's
	// animation events in turn.
	static GameObject VSLoadingEffector()
	{
		GameObject go = SceneLoadingEffectorPrefab("VSSceneLoadingEffector");
		GameObject vs = Host.Make("vs", go.transform, typeof(Animator), typeof(OS_VSLoadingScene));
		OS_VSLoadingScene s = vs.GetComponent<OS_VSLoadingScene>();
		s.profile_1p = ProfilePanel("profile_1p", vs.transform);
		s.profile_2p = ProfilePanel("profile_2p", vs.transform);
		s.table_1p = Host.Make("table_1p", vs.transform, typeof(UITable)).GetComponent<UITable>();
		s.table_2p = Host.Make("table_2p", vs.transform, typeof(UITable)).GetComponent<UITable>();
		s.unitPortraitPrefab = Host.LoadPrefab("vs portrait");
		AnimationClip clip = new AnimationClip();
		clip.events = new AnimationEvent[] { new AnimationEvent { time = 0.3f, functionName = "onStartMoving" },
			new AnimationEvent { time = 0.7f, functionName = "onStartVsMoving" }, new AnimationEvent { time = 1.1f, functionName = "onEndVSMoving" } };
		vs.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController(clip);
		return go;
	}

	static GameObject Commander2P(string id)
	{
		GameObject go = CommanderPrefab(id);
		go.name = id + "_2p";
		go.layer = LayerMask.NameToLayer("ENEMY_FORCES");
		OS_Commander c = go.GetComponent<OS_Commander>();
		c.forceSide = OS_LifeMover.FORCE_SIDE.enemy;
		c.enemyUnitType = OS_LifeMover.ENEMY_UNIT_TYPE.enemy_marine;
		c.weapons[0].bulletPrefab = Host.LoadPrefab("Bullets/enemy_commander_gun");
		return go;
	}
}
