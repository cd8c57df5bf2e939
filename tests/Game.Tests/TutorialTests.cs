using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

// The tutorial a first start opens: title cards, radio dialogs, missions played with touches on the
// battlefield, the finished flag, then the title scene.
public class TutorialTests : GameTest
{
	public TutorialTests()
	{
		// A first start: the tutorial not played yet.
		PlayerPrefs.DeleteKey("DF_OS_USERPREF_TUTORIAL_FINISHED");
	}

	static void ReachTutorial()
	{
		Player.Begin();
		Assert.True(RunUntil(() => Application.loadedLevelName == "level_tutorial" && OS_ForcesController.instance != null && OS_ForcesController.instance.commander != null, 30f));
	}

	// A touch on the battlefield at a world point, as the game camera sees it.
	static void TouchWorld(Vector3 world)
	{
		Gesture.RaiseTouchDown(OS_GameController.instance.gameMainCam.WorldToScreenPoint(world));
	}

	// Plays on as a player does: closes the radio, summons while the summon mission shows, picks out
	// the queen when asked, else walks up the field.
	static void PlayOn()
	{
		if (Player.Tap("btnOperatorNext") || Player.Tap("btnCommanderNext") || Player.Tap("btnOperNext"))
			return;
		OS_Commander c = OS_ForcesController.instance != null ? OS_ForcesController.instance.commander : null;
		if (c == null)
			return;
		UIMCSMessageBox mission = Object.FindObjectsOfType<UIMCSMessageBox>().FirstOrDefault(b => b.name.StartsWith("Panel z Tutorial mission("));
		string text = mission != null ? mission.lblBody.text : "";
		if (text.StartsWith(TextManager.GetText("TUTORIAL_MISSION_TITLE_02")))
		{
			foreach (string b in new[] { "btnSpawn_marine", "btnSpawn_bulldog", "btnSpawn_mistral", "btnSpawn_minigun", "btnSpawn_paladin" })
				Player.Tap(b);
		}
		else if (text.StartsWith(TextManager.GetText("TUTORIAL_MISSION_TITLE_05")))
		{
			OS_LifeMover queen = Object.FindObjectsOfType<OS_LifeMover>().FirstOrDefault(m => m.enemyUnitType == OS_LifeMover.ENEMY_UNIT_TYPE.enemy_queen);
			if (queen != null)
				TouchWorld(queen.transform.position);
		}
		else
			TouchWorld(c.transform.position + new Vector3(0f, 4f, 0f));
	}

	[Fact]
	public void AFirstStartPlaysTheTutorialThroughToTheTitle()
	{
		ReachTutorial();
		StringBuilder seen = new StringBuilder();
		for (int i = 0; i < 600 && Application.loadedLevelName != "title"; i++)
		{
			PlayOn();
			Host.Run(0.5f);
			seen.Append(Player.Screen());
		}

		Assert.Equal("title", Application.loadedLevelName);
		Assert.True(PlayerPrefsX.GetBool("DF_OS_USERPREF_TUTORIAL_FINISHED"));
		string all = seen.ToString();
		foreach (string shown in new[] { "Operation Start", "Release units", "Tap the queen", "Mission Complete", "Commander out.", "BRANELOR Game presents" })
			Assert.Contains(shown, all);
	}

	// The skip button shows once the first mission is done; it records the tutorial as played.
	[Fact]
	public void SkipEndsTheTutorialAndOpensTheTitle()
	{
		ReachTutorial();
		Assert.True(RunUntil(() => { PlayOn(); return Player.Screen().Contains("(btnSkipTutorial)"); }, 60f), Player.Screen());
		Assert.False(PlayerPrefsX.GetBool("DF_OS_USERPREF_TUTORIAL_FINISHED"));
		Assert.True(Player.Tap("btnSkipTutorial"));
		// A radio call that comes during the change of scene pauses it until answered.
		Assert.True(RunUntil(() => { Player.Tap("btnCommanderNext"); return Application.loadedLevelName == "title"; }, 10f), Player.Screen());
		Assert.True(PlayerPrefsX.GetBool("DF_OS_USERPREF_TUTORIAL_FINISHED"));
		Assert.Equal(1f, Time.timeScale);
	}
}
