// The host's table, the OS lobby's account and service parts in scene `home`: the settings panel
// (sound options, logout, unregister, tutorial reset, mail to customer service), the services the
// scene keeps (native receiver, version check and reminders, audio categories), the
// result screens a battle opens and the review prompt after them.
using UnityEngine;

public static partial class SceneTable
{
	static partial void AddLobbyAccount(BRANELORHomeController home, KakaoLBManager lb, Transform anchor)
	{
		Host.Prefabs["UI/panel settings"] = () => SettingsPanel(home, lb);
		Host.Prefabs["UI/panel game run result"] = () => ResultPanel("panel game run result", typeof(GameRunResultPanelController));
		Host.Prefabs["UI/panel game survival result"] = () => ResultPanel("panel game survival result", typeof(GameSurvivalResultPanelController));
		Host.Prefabs["UI/panel game vs result"] = VSResultPanel;
		Host.Prefabs["UI/panel gacha stage clear reward"] = () => MessageBox("panel gacha stage clear reward", null, "Reward", "", "OK", null);

		// The native side calls JNIManagerControl by name.
		Host.Make("JNIManagerControl", typeof(JNIManagerControl));
		Host.Make("Observer", typeof(DorroRixObserver));
		Host.Make("BRANELOR_AudioConfig", typeof(BRANELOR_AudioConfig));

		Button("btnSettings", home.pnlContents.transform, lb.gameObject, "onMenuStripSettings", "Settings");
		AddLobbySchool(home, lb);

		Host.Prefabs["UI/panel confirm review"] = ConfirmReviewPanel;
	}

	// Its buttons named apart from those of the box it opens over itself.
	static GameObject ConfirmReviewPanel()
	{
		GameObject go = MessageBox("panel confirm review", null, "", "", "", "");
		UIMCSMessageBox box = go.GetComponent<UIMCSMessageBox>();
		box.btnPositive.name = "btnReview";
		box.btnNegative.name = "btnLater";
		return go;
	}

	static GameObject SettingsPanel(BRANELORHomeController home, KakaoLBManager lb)
	{
		GameObject go = MessageBox("panel settings", null, "Settings", "", null, null);
		// Its own name, apart from the Yes of the boxes it opens.
		Button("btnClose", go.transform, go, "onClickBtnPositive", "Close");
		Toggle("chkBGM", go.transform, "Music", typeof(UIMCS_BGMToggle));
		Toggle("chkSFX", go.transform, "Sound effects", typeof(UIMCS_SFXToggle));
		Button("btnLogout", go.transform, home.gameObject, "kakaoLogout", "Log out");
		Button("btnUnregister", go.transform, lb.gameObject, "onClickKakaoUnregister", "Delete account");
		Button("btnTutorialReset", go.transform, lb.gameObject, "onClickTutorialReset", "Tutorial again");
		Button("btnContactCS", go.transform, lb.gameObject, "onClickContactCS", "Contact us");
		Button("btnLowOpHelp", go.transform, lb.gameObject, "onClickLowOpHelp", "Low quality?");
		Button("btnEasyControlHelp", go.transform, lb.gameObject, "onClickEasyControlHelp", "Easy control?");
		return go;
	}

	// A checkbox whose option script keeps the preference: the toggle's change calls its onToggle.
	static void Toggle(string name, Transform parent, string caption, System.Type option)
	{
		GameObject go = Host.Make(name, parent, typeof(BoxCollider), typeof(UIToggle), option);
		UIToggle toggle = go.GetComponent<UIToggle>();
		MonoBehaviour script = (MonoBehaviour)go.GetComponent(option);
		Host.Set(script, "checkbox", toggle);
		toggle.onChange.Add(new EventDelegate(script, "onToggle"));
		toggle.activeSprite = Sprite("checkmark", go.transform, "checkmark");
		Label("Label", go.transform, caption);
	}

	// A run or survival result: the counted labels (wired by name), the star animator, and the home,
	// reward and restart buttons wired to the panel.
	static GameObject ResultPanel(string name, System.Type controller)
	{
		GameObject go = MessageBox(name, null, "Result", "", null, null, typeof(UIMCSMessageBox), controller, typeof(Animator));
		MonoBehaviour c = (MonoBehaviour)go.GetComponent(controller);
		Host.Set(c, "animaterStar", go.GetComponent<Animator>());
		ResultButtons(go, c);
		return go;
	}

	static GameObject VSResultPanel()
	{
		GameObject go = MessageBox("panel game vs result", null, "Result", "", null, null, typeof(UIMCSMessageBox), typeof(GameVSResultPanelController), typeof(Animator));
		GameVSResultPanelController c = go.GetComponent<GameVSResultPanelController>();
		c.animaterStar = go.GetComponent<Animator>();
		foreach (string field in new string[] { "profile_1p", "profile_2p" })
		{
			OS_PlayerProfilePanel p = Host.Make(field, go.transform, typeof(OS_PlayerProfilePanel)).GetComponent<OS_PlayerProfilePanel>();
			Host.Set(c, field, p);
		}
		ResultButtons(go, c);
		Button("btnGameReady", c.pnlBtnsRestart.transform, go, "onClickGameReady", "Battle again");
		return go;
	}

	static void ResultButtons(GameObject go, MonoBehaviour c)
	{
		UIPanel restart = Panel("pnlBtnsRestart", go.transform);
		UIPanel reward = Panel("pnlBtnsReward", go.transform);
		Host.Set(c, "pnlBtnsRestart", restart);
		Host.Set(c, "pnlBtnsReward", reward);
		Button("btnHome", go.transform, go, "onClickHome", "Home");
		Button("btnReward", reward.transform, go, "onClickReward", "Reward");
		if (!(c is GameVSResultPanelController))
			Button("btnRestart", restart.transform, go, "onClickRestart", "Play again");
		Host.SetInactive(restart.gameObject);
	}
}
