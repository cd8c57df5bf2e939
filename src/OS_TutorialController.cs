/*
 * Runs the whole tutorial as one long Start coroutine: an intro title card, operator dialogs that
 * pause the game, commander and operator radio dialogs, and five missions. Each mission waits on
 * game state polled every frame: the commander's height, the ally count, or whether the player's
 * attack target is the enemy queen. Two static events feed the fields that later steps wait on:
 * enemy creation records the queen, and attack-target updates set a flag. Update runs alongside
 * the script, holding the queen at full life and the commander at half life or more. After the
 * last dialogs, input is switched off and the commander is sent back to its spawn point. The outro
 * then starts and the finished preference is stored.
 */
using UnityEngine;
using System.Collections;

public class OS_TutorialController : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake with no check, so a second controller in the scene would replace the
	/// first.
	/// </summary>
	public static OS_TutorialController instance;

	public GameObject autoControlPanel;
	/// <summary>
	/// Every object listed here is switched off in Awake, before any Start runs.
	/// </summary>
	public GameObject[] inactiveGameObjects;
	/// <summary>
	/// Prefab instantiated by beginGenScorpion; it must carry an OS_DummyEnemyGroup component on
	/// its root.
	/// </summary>
	public GameObject scorpion_infinite_gen;

	public string titleScene;

	/// <summary>
	/// Destroyed only when the ally-count mission completes; it may be left empty, which the null
	/// check in doMission_02 allows.
	/// </summary>
	public GameObject missionBoundWall;

	/// <summary>
	/// Set by onEnemyCreated when an enemy queen spawns. While it is null, the proximity wait in
	/// Start passes at once and Update heals no queen.
	/// </summary>
	private OS_LifeMover enemyQeen;

	/// <summary>
	/// Written by onControlAttackTargetUpdated and polled by doMission_05.
	/// </summary>
	private bool isEnemyQueenTargeted = false;

	void Awake() {
		instance = this;

		foreach(GameObject go in inactiveGameObjects) {
			go.SetActive(false);
		}
	}

	/// <summary>
	/// Subscriptions are paired with OnDisable, so a disabled or destroyed controller stops
	/// receiving the static events.
	/// </summary>
	void OnEnable() {
		OS_SpawnManager.OnEnemyCreated += onEnemyCreated;
		OS_GameController.OnControlAttackTargetUpdated += onControlAttackTargetUpdated;
	}

	void OnDisable() {
		OS_SpawnManager.OnEnemyCreated -= onEnemyCreated;
		OS_GameController.OnControlAttackTargetUpdated -= onControlAttackTargetUpdated;
	}

	/// <summary>
	/// Only a unit that is both on the enemy side and of the queen type is kept; if several queens
	/// are created, the last one replaces the earlier reference.
	/// </summary>
	void onEnemyCreated(GameObject newEnemies) {
		OS_LifeMover life = newEnemies.GetComponent<OS_LifeMover>();
		if(life.forceSide == OS_LifeMover.FORCE_SIDE.enemy && life.enemyUnitType == OS_LifeMover.ENEMY_UNIT_TYPE.enemy_queen) {
			enemyQeen = life;
		}
	}

	/// <summary>
	/// Steps run strictly in order: each yield return StartCoroutine waits for its step to end
	/// before the next begins. The bare while loops poll game state once per frame.
	/// </summary>
	IEnumerator Start() {
		// Spawning starts disabled, so the player cannot add units before the spawn lessons.
		OS_SpawnManager.instance.CanSpawn = false;
		toggleAutoControlPanel(false);

		/// 타이틀
		OS_TutorialTitleTransition title_transition = BRANELORSysUtil.createUI<OS_TutorialTitleTransition>("Panel z Tutorial Title (intro)");
		yield return StartCoroutine(title_transition.GetComponent<UIMCSMessageBox>().show());
		title_transition.GetComponent<UIMCSMessageBox>().close();
		yield return null;
		yield return new WaitForSeconds(1);

		// The game is started only after the intro box has closed and a further frame and one
		// second have passed.
		CrossShockManager.instance.doGameStart();

		/// 본부와 통신 시작 타이밍
		yield return StartCoroutine(doOperationDialog_01());

		// Moves on when either no enemies remain or the commander reaches y 8, whichever comes
		// first.
		while(OS_ForcesController.instance.enemiesCount() > 0 && OS_ForcesController.instance.commander.transform.position.y < 8) {
			yield return null;
		}

		yield return new WaitForSeconds(1.5f);

		yield return StartCoroutine(OS_PlayerCoachManager.instance.commDialogCommander("TUTORIAL_COM_COMMANDER_DIALOG_01", true));

		yield return new WaitForSeconds(1.5f);

		yield return StartCoroutine(instructionDialog(UIMCS_OpertorDialog.FACE_EXPRESSION.BAD, 1, "TUTORIAL_OS_OPERATOR_DIALOG_02"));


		// Blocks until the commander climbs to y 12.
		yield return StartCoroutine(doMission_01("TUTORIAL_MISSION_TITLE_01"));

		FindObjectOfType<UI_SkipTutorialCoach>().show();

		yield return new WaitForSeconds(1);
		yield return StartCoroutine(OS_PlayerCoachManager.instance.commDialogCommander("TUTORIAL_COM_COMMANDER_DIALOG_02", true));

		yield return new WaitForSeconds(.5f);

		yield return StartCoroutine(doOperationDialog_02());

		// Each forced spawn is followed by a short wait so the new unit is on the field before the
		// next pausing dialog.
		spawn(OS_LifeMover.UNIT_TYPE.marine);
		yield return new WaitForSeconds(1.5f);

		yield return StartCoroutine(doOperationDialog_03());

		spawn(OS_LifeMover.UNIT_TYPE.paladin);
		yield return new WaitForSeconds(1.5f);

		yield return StartCoroutine(doOperationDialog_04());
		yield return StartCoroutine(doOperationDialog_05());
		yield return StartCoroutine(doOperationDialog_06());
		yield return StartCoroutine(doOperationDialog_07());
		yield return StartCoroutine(doOperationDialog_08());

		// This mission turns spawning on and nothing after it turns it off again.
		yield return StartCoroutine(doMission_02("TUTORIAL_MISSION_TITLE_02"));

		yield return StartCoroutine(OS_PlayerCoachManager.instance.commDialogCommander("TUTORIAL_COM_COMMANDER_DIALOG_03", true));
		yield return StartCoroutine(doMission_03("TUTORIAL_MISSION_TITLE_03"));

		yield return StartCoroutine(OS_PlayerCoachManager.instance.commDialogCommander("TUTORIAL_COM_COMMANDER_DIALOG_04", true));

		// Polls every frame until the commander reaches y 60, which lies between the mission
		// targets of 50 and 75.
		while(OS_ForcesController.instance.commander.transform.position.y < 60) {
			yield return null;
		}
		yield return StartCoroutine(OS_PlayerCoachManager.instance.commDialogCommander("TUTORIAL_COM_COMMANDER_DIALOG_05", true));
		yield return StartCoroutine(doMission_04("TUTORIAL_MISSION_TITLE_04"));

		// Waits until the commander is within 7 units of the queen; if no queen has been recorded,
		// the loop exits immediately.
		while(enemyQeen != null && Vector3.Distance(enemyQeen.transform.position, OS_ForcesController.instance.commander.transform.position) > 7) {
			yield return null;
		}

		// Starts a self-rescheduling chain that keeps adding enemy groups while fewer than 32
		// enemies exist.
		beginGenScorpion();
		yield return StartCoroutine(OS_PlayerCoachManager.instance.commDialogCommander("TUTORIAL_COM_COMMANDER_DIALOG_06", true));
		yield return new WaitForSeconds(4);

		yield return StartCoroutine(OS_PlayerCoachManager.instance.commDialogCommander("TUTORIAL_COM_COMMANDER_DIALOG_07", true));
		yield return new WaitForSeconds(.8f);
		yield return StartCoroutine(OS_PlayerCoachManager.instance.commDialogOperator("TUTORIAL_COM_OPERATOR_DIALOG_01", OS_CommDialogOperator.OPERATOR_FACE.BAD, true));

		yield return new WaitForSeconds(1);
		yield return StartCoroutine(doOperationDialog_09());
		yield return StartCoroutine(doMission_05("TUTORIAL_MISSION_TITLE_05"));

		// Ends when the commander's life ratio drops below 0.1, or otherwise after 12 seconds of
		// accumulated frame time.
		bool canProceed = false;
		float elapsed = 0;
		while(!canProceed) {
			if(OS_ForcesController.instance.commander.life / OS_ForcesController.instance.commander.maxLife < .1f) {
				canProceed = true;
			}
			else {
				// Time.deltaTime is scaled, so frames spent with timeScale at 0 add nothing toward
				// the 12 seconds.
				elapsed += Time.deltaTime;
				if(elapsed > 12) {
					canProceed = true;
				}
			}
			yield return null;
		}

		yield return StartCoroutine(OS_PlayerCoachManager.instance.commDialogCommander("TUTORIAL_COM_COMMANDER_DIALOG_08", false));
		yield return StartCoroutine(OS_PlayerCoachManager.instance.commDialogOperator("TUTORIAL_COM_OPERATOR_DIALOG_02", OS_CommDialogOperator.OPERATOR_FACE.BAD, false));

		yield return StartCoroutine(OS_PlayerCoachManager.instance.commDialogCommander("TUTORIAL_COM_COMMANDER_DIALOG_09", false));

		// The hunting target is cleared and player input disabled before the move position is set,
		// so nothing redirects the commander on its way back to the spawn location.
		OS_ForcesController.instance.commander.fsm.HuntingTarget = null;
		OS_GameController.instance.GetComponent<OS_ControlInput>().enabled = false;
		OS_ForcesController.instance.commander.TargetPosition = OS_SpawnLocations.instance.commanderSpawnLocation.transform.position;
		yield return new WaitForSeconds(2);

		// The outro is started without waiting, so the finished flag below is stored in the same
		// frame the outro begins.
		StartCoroutine(doOutro());
		onQuitTutorial();
	}

	public void onQuitTutorial() {
		// Persists the finished flag through the coach manager; Start calls this only as its final
		// step.
		OS_PlayerCoachManager.instance.setUserpref("TUTORIAL_FINISHED", true);
	}

	/// <summary>
	/// The outro animation runs alongside the message box; only the box's show is awaited before it
	/// is closed.
	/// </summary>
	IEnumerator doOutro() {
		OS_TutorialTitleTransition title_transition = BRANELORSysUtil.createUI<OS_TutorialTitleTransition>("Panel z Tutorial Title (outro)");
		StartCoroutine(title_transition.GetComponent<OS_TitleOutro>().run());
		yield return StartCoroutine(title_transition.GetComponent<UIMCSMessageBox>().show());
		title_transition.GetComponent<UIMCSMessageBox>().close();
	}

	/// <summary>
	/// Opens the spawn gate for this single forced ally spawn and closes it again right away, so
	/// manual spawning stays blocked.
	/// </summary>
	void spawn(OS_LifeMover.UNIT_TYPE unit) {
		OS_SpawnManager.instance.CanSpawn = true;
		OS_SpawnManager.instance.doAllySpawn(unit, true);
		AudioController.Play("sfx_new_spawn");
		OS_SpawnManager.instance.CanSpawn = false;
	}

	/// <summary>
	/// Invoke reschedules this method 3 to 6 seconds later in scaled time. The chain stops for good
	/// the first time 32 or more enemies exist, since nothing here restarts it.
	/// </summary>
	void beginGenScorpion() {
		if(OS_ForcesController.instance.enemiesCount() < 32) {
			GameObject go = Instantiate(scorpion_infinite_gen) as GameObject;
			// Each generator is parented under the first OS_EditorEnemyGroup found in the scene
			// before its group is generated.
			go.transform.parent = FindObjectOfType<OS_EditorEnemyGroup>().transform;
			go.GetComponent<OS_DummyEnemyGroup>().genEnemyGroup();
			Invoke("beginGenScorpion", Random.Range(3f, 6f));
		}
	}

	/// <summary>
	/// Runs every frame and keeps the queen at full life. It also never leaves the commander below
	/// half life: with max 200 and life 80, life is set back to 100.
	/// </summary>
	void Update() {
		if(enemyQeen != null) {
			enemyQeen.life = enemyQeen.maxLife;
		}

		if(OS_ForcesController.instance.commander != null) {
			if(OS_ForcesController.instance.commander.life / OS_ForcesController.instance.commander.maxLife < 0.5f) {
				OS_ForcesController.instance.commander.life = OS_ForcesController.instance.commander.maxLife * 0.5f;
			}
		}
	}

	public void toggleAutoControlPanel(bool on) {
		autoControlPanel.SetActive(on);
	}

	void pauseGame() {
		Time.timeScale = 0;
	}

	void resumeGame() {
		Time.timeScale = 1.0f;
	}

	/// <summary>
	/// Shared form of the operator dialog: it builds the panel, sets the face and index, pauses the
	/// game while the player reads, then closes the panel and resumes.
	/// </summary>
	IEnumerator instructionDialog(UIMCS_OpertorDialog.FACE_EXPRESSION faceEx, int dialog_index, string text_key) {

		UIMCSMessageBox dialog_operator = BRANELORSysUtil.createUI<UIMCSMessageBox>("Panel z Comm Operator");
		dialog_operator.GetComponent<UIMCS_OpertorDialog>().setFaceExpression(faceEx);
		dialog_operator.GetComponent<UIMCS_OpertorDialog>().setDialogIndex(dialog_index);
		
		print(OS_ForcesController.instance.commander.gameObject.name);

		dialog_operator.setText(string.Empty, TextManager.GetText(text_key), string.Empty, string.Empty);

		// The pause must come before show and the resume after close; otherwise the game would
		// keep running while the dialog is up.
		OS_PlayerCoachManager.instance.pauseGame();
		yield return StartCoroutine(dialog_operator.show());
		dialog_operator.close();
		OS_PlayerCoachManager.instance.resumeGame();
	}

	/// <summary>
	/// Shows progress of the climb from the commander's starting y to 12. For example, with a start
	/// of 2 the distance is 10, so at y 7 the label reads (10 - 5) * 100 / 10 = 50%. If the
	/// commander already stands at or above 12, the loop is skipped.
	/// </summary>
	IEnumerator doMission_01(string text_key) {
		float targetY = 12;
		float startY = OS_ForcesController.instance.commander.transform.position.y;
		float distance = targetY - startY;

		UIMCSMessageBox pnl_mission = BRANELORSysUtil.createUI<UIMCSMessageBox>("Panel z Tutorial mission");
		pnl_mission.setText(string.Empty, string.Format("{0} ({1:0}%)", TextManager.GetText(text_key), Mathf.Clamp((distance - (targetY - OS_ForcesController.instance.commander.transform.position.y)) * 100.0f / distance, 0, 100f)), string.Empty, string.Empty);
		StartCoroutine(pnl_mission.show());

		/// 화살표 보여주기
		UIMCSMessageBox pnl_UpArrow = BRANELORSysUtil.createUI<UIMCSMessageBox>("Panel z Tutorial mission coach arrow up");
		StartCoroutine(pnl_UpArrow.show());


		// The label is refreshed after each yield, so it reflects the position in the new frame.
		while(OS_ForcesController.instance.commander.transform.position.y < targetY) {
			yield return null;
			pnl_mission.lblBody.text = string.Format("{0} ({1:0}%)", TextManager.GetText(text_key), Mathf.Clamp((distance - (targetY - OS_ForcesController.instance.commander.transform.position.y)) * 100.0f / distance, 0, 100f));
		}
		pnl_UpArrow.close();
		// Final refresh after the loop; with y at or past the target, the value clamps to 100%.
		pnl_mission.lblBody.text = string.Format("{0} ({1:0}%)", TextManager.GetText(text_key), Mathf.Clamp((distance - (targetY - OS_ForcesController.instance.commander.transform.position.y)) * 100.0f / distance, 0, 100f));

		// The clear animation is awaited before the panel is closed.
		yield return StartCoroutine(pnl_mission.GetComponent<OS_TutorialMissionPanel>().clear());
		pnl_mission.close();
	}

	/// <summary>
	/// Counts allies minus one toward a goal of 20 and finishes when alliesCount reaches 21, so 21
	/// allies read 20/20.
	/// </summary>
	IEnumerator doMission_02(string text_key) {

		UIMCSMessageBox pnl_mission = BRANELORSysUtil.createUI<UIMCSMessageBox>("Panel z Tutorial mission");
		pnl_mission.setText(string.Empty, string.Format("{0} [FFFF00]({1}/{2})[-]", TextManager.GetText(text_key), OS_ForcesController.instance.alliesCount() - 1, 20), string.Empty, string.Empty);
		StartCoroutine(pnl_mission.show());

		// CP is filled at the start and refilled whenever it falls below 30% of the maximum; for
		// example, 25 of 100 triggers a refill.
		OS_ForcesController.instance.commander.chargeFullCP();
		OS_SpawnManager.instance.CanSpawn = true;

		while(OS_ForcesController.instance.alliesCount() < 20 + 1) {
			if(OS_ForcesController.instance.commander.cp/ OS_ForcesController.instance.commander.cpMax < .3f) {
				OS_ForcesController.instance.commander.chargeFullCP();
			}
			pnl_mission.lblBody.text = string.Format("{0} [FFFF00]({1}/{2})[-]", TextManager.GetText(text_key), OS_ForcesController.instance.alliesCount() - 1, 20);

			yield return null;
		}

		// The wall is removed only after the ally count has been met.
		if(missionBoundWall != null) {
			Destroy(missionBoundWall);
		}

		pnl_mission.lblBody.text = string.Format("{0} [FFFF00]({1}/{2})[-]", TextManager.GetText(text_key), OS_ForcesController.instance.alliesCount() - 1, 20);
		yield return StartCoroutine(pnl_mission.GetComponent<OS_TutorialMissionPanel>().clear());
		pnl_mission.close();
	}

	/// <summary>
	/// Same progress scheme as doMission_01, with target y 50; here the label updates before each
	/// yield rather than after.
	/// </summary>
	IEnumerator doMission_03(string text_key) {
		float targetY = 50;
		float startY = OS_ForcesController.instance.commander.transform.position.y;
		float distance = targetY - startY;

		UIMCSMessageBox pnl_mission = BRANELORSysUtil.createUI<UIMCSMessageBox>("Panel z Tutorial mission");
		pnl_mission.setText(string.Empty, string.Format("{0} ({1:0}%)", TextManager.GetText(text_key), Mathf.Clamp((distance - (targetY - OS_ForcesController.instance.commander.transform.position.y)) * 100.0f / distance, 0, 100f)), string.Empty, string.Empty);
		StartCoroutine(pnl_mission.show());

		/// 화살표 보여주기
		UIMCSMessageBox pnl_UpArrow = BRANELORSysUtil.createUI<UIMCSMessageBox>("Panel z Tutorial mission coach arrow up");
		StartCoroutine(pnl_UpArrow.show());

		while(OS_ForcesController.instance.commander.transform.position.y < targetY) {
			pnl_mission.lblBody.text = string.Format("{0} ({1:0}%)", TextManager.GetText(text_key), Mathf.Clamp((distance - (targetY - OS_ForcesController.instance.commander.transform.position.y)) * 100.0f / distance, 0, 100f));
			yield return null;
		}
		pnl_UpArrow.close();
		pnl_mission.lblBody.text = string.Format("{0} ({1:0}%)", TextManager.GetText(text_key), Mathf.Clamp((distance - (targetY - OS_ForcesController.instance.commander.transform.position.y)) * 100.0f / distance, 0, 100f));

		yield return StartCoroutine(pnl_mission.GetComponent<OS_TutorialMissionPanel>().clear());
		pnl_mission.close();
	}

	/// <summary>
	/// Same progress scheme with target y 75.
	/// </summary>
	IEnumerator doMission_04(string text_key) {
		float targetY = 75;
		float startY = OS_ForcesController.instance.commander.transform.position.y;
		float distance = targetY - startY;

		UIMCSMessageBox pnl_mission = BRANELORSysUtil.createUI<UIMCSMessageBox>("Panel z Tutorial mission");
		pnl_mission.setText(string.Empty, string.Format("{0} ({1:0}%)", TextManager.GetText(text_key), Mathf.Clamp((distance - (targetY - OS_ForcesController.instance.commander.transform.position.y)) * 100.0f / distance, 0, 100f)), string.Empty, string.Empty);
		StartCoroutine(pnl_mission.show());

		/// 화살표 보여주기
		UIMCSMessageBox pnl_UpArrow = BRANELORSysUtil.createUI<UIMCSMessageBox>("Panel z Tutorial mission coach arrow up");
		StartCoroutine(pnl_UpArrow.show());

		while(OS_ForcesController.instance.commander.transform.position.y < targetY) {
			pnl_mission.lblBody.text = string.Format("{0} ({1:0}%)", TextManager.GetText(text_key), Mathf.Clamp((distance - (targetY - OS_ForcesController.instance.commander.transform.position.y)) * 100.0f / distance, 0, 100f));
			yield return null;
		}
		pnl_UpArrow.close();
		pnl_mission.lblBody.text = string.Format("{0} ({1:0}%)", TextManager.GetText(text_key), Mathf.Clamp((distance - (targetY - OS_ForcesController.instance.commander.transform.position.y)) * 100.0f / distance, 0, 100f));

		yield return StartCoroutine(pnl_mission.GetComponent<OS_TutorialMissionPanel>().clear());
		pnl_mission.close();
	}

	/// <summary>
	/// Compares the new attack target's OS_LifeMover with the stored queen; with no queen recorded,
	/// the flag is always false.
	/// </summary>
	void onControlAttackTargetUpdated(Transform obj) {
		if(enemyQeen != null) {
			isEnemyQueenTargeted = obj.GetComponent<OS_LifeMover>() == enemyQeen;
		}
		else {
			isEnemyQueenTargeted = false;
		}
	}

	/// <summary>
	/// Only the text is shown; completion depends solely on the event handler setting
	/// isEnemyQueenTargeted.
	/// </summary>
	IEnumerator doMission_05(string text_key) {
		float targetY = 75;
		float startY = OS_ForcesController.instance.commander.transform.position.y;
		float distance = targetY - startY;

		UIMCSMessageBox pnl_mission = BRANELORSysUtil.createUI<UIMCSMessageBox>("Panel z Tutorial mission");
		pnl_mission.setText(string.Empty, TextManager.GetText(text_key), string.Empty, string.Empty);
		StartCoroutine(pnl_mission.show());

		// Reset so that a queen targeted before this mission does not complete it at once.
		isEnemyQueenTargeted = false;
		while(!isEnemyQueenTargeted) {
			yield return null;
		}

		yield return StartCoroutine(pnl_mission.GetComponent<OS_TutorialMissionPanel>().clear());
		pnl_mission.close();
	}

	/// <summary>
	/// Same pause, show, close and resume order as instructionDialog, plus an arrow pointed at the
	/// commander's transform.
	/// </summary>
	IEnumerator doOperationDialog_01() {

		UIMCSMessageBox dialog_operator = BRANELORSysUtil.createUI<UIMCSMessageBox>("Panel z Comm Operator");
		dialog_operator.GetComponent<UIMCS_OpertorDialog>().setFaceExpression(UIMCS_OpertorDialog.FACE_EXPRESSION.INFO);
		dialog_operator.GetComponent<UIMCS_OpertorDialog>().setDialogIndex(0);

		print(OS_ForcesController.instance.commander.gameObject.name);
		dialog_operator.GetComponent<UIMCS_OpertorDialog>().getDialog().setArrowWorldPosition(OS_ForcesController.instance.commander.transform);

		dialog_operator.setText(string.Empty, TextManager.GetText("TUTORIAL_OS_OPERATOR_DIALOG_01"), string.Empty, string.Empty);

		OS_PlayerCoachManager.instance.pauseGame();
		yield return StartCoroutine(dialog_operator.show());
		dialog_operator.close();
		OS_PlayerCoachManager.instance.resumeGame();
	}

	/// <summary>
	/// Dialogs 02 through 09 differ only in their dialog index and text key; 08 and 09 both use
	/// index 1.
	/// </summary>
	IEnumerator doOperationDialog_02() {
		UIMCSMessageBox dialog_operator = BRANELORSysUtil.createUI<UIMCSMessageBox>("Panel z Comm Operator");
		dialog_operator.GetComponent<UIMCS_OpertorDialog>().setFaceExpression(UIMCS_OpertorDialog.FACE_EXPRESSION.INFO);
		dialog_operator.GetComponent<UIMCS_OpertorDialog>().setDialogIndex(2);
		dialog_operator.setText(string.Empty, TextManager.GetText("TUTORIAL_OS_OPERATOR_DIALOG_03"), string.Empty, string.Empty);
		OS_PlayerCoachManager.instance.pauseGame();
		yield return StartCoroutine(dialog_operator.show());
		dialog_operator.close();
		OS_PlayerCoachManager.instance.resumeGame();
	}

	IEnumerator doOperationDialog_03() {
		UIMCSMessageBox dialog_operator = BRANELORSysUtil.createUI<UIMCSMessageBox>("Panel z Comm Operator");
		dialog_operator.GetComponent<UIMCS_OpertorDialog>().setFaceExpression(UIMCS_OpertorDialog.FACE_EXPRESSION.INFO);
		dialog_operator.GetComponent<UIMCS_OpertorDialog>().setDialogIndex(3);
		dialog_operator.setText(string.Empty, TextManager.GetText("TUTORIAL_OS_OPERATOR_DIALOG_04"), string.Empty, string.Empty);
		OS_PlayerCoachManager.instance.pauseGame();
		yield return StartCoroutine(dialog_operator.show());
		dialog_operator.close();
		OS_PlayerCoachManager.instance.resumeGame();
	}

	IEnumerator doOperationDialog_04() {
		UIMCSMessageBox dialog_operator = BRANELORSysUtil.createUI<UIMCSMessageBox>("Panel z Comm Operator");
		dialog_operator.GetComponent<UIMCS_OpertorDialog>().setFaceExpression(UIMCS_OpertorDialog.FACE_EXPRESSION.INFO);
		dialog_operator.GetComponent<UIMCS_OpertorDialog>().setDialogIndex(4);
		dialog_operator.setText(string.Empty, TextManager.GetText("TUTORIAL_OS_OPERATOR_DIALOG_05"), string.Empty, string.Empty);
		OS_PlayerCoachManager.instance.pauseGame();
		yield return StartCoroutine(dialog_operator.show());
		dialog_operator.close();
		OS_PlayerCoachManager.instance.resumeGame();
	}

	IEnumerator doOperationDialog_05() {
		UIMCSMessageBox dialog_operator = BRANELORSysUtil.createUI<UIMCSMessageBox>("Panel z Comm Operator");
		dialog_operator.GetComponent<UIMCS_OpertorDialog>().setFaceExpression(UIMCS_OpertorDialog.FACE_EXPRESSION.INFO);
		dialog_operator.GetComponent<UIMCS_OpertorDialog>().setDialogIndex(5);
		dialog_operator.setText(string.Empty, TextManager.GetText("TUTORIAL_OS_OPERATOR_DIALOG_06"), string.Empty, string.Empty);
		OS_PlayerCoachManager.instance.pauseGame();
		yield return StartCoroutine(dialog_operator.show());
		dialog_operator.close();
		OS_PlayerCoachManager.instance.resumeGame();
	}

	IEnumerator doOperationDialog_06() {
		UIMCSMessageBox dialog_operator = BRANELORSysUtil.createUI<UIMCSMessageBox>("Panel z Comm Operator");
		dialog_operator.GetComponent<UIMCS_OpertorDialog>().setFaceExpression(UIMCS_OpertorDialog.FACE_EXPRESSION.INFO);
		dialog_operator.GetComponent<UIMCS_OpertorDialog>().setDialogIndex(6);
		dialog_operator.setText(string.Empty, TextManager.GetText("TUTORIAL_OS_OPERATOR_DIALOG_07"), string.Empty, string.Empty);
		OS_PlayerCoachManager.instance.pauseGame();
		yield return StartCoroutine(dialog_operator.show());
		dialog_operator.close();
		OS_PlayerCoachManager.instance.resumeGame();
	}

	IEnumerator doOperationDialog_07() {
		UIMCSMessageBox dialog_operator = BRANELORSysUtil.createUI<UIMCSMessageBox>("Panel z Comm Operator");
		dialog_operator.GetComponent<UIMCS_OpertorDialog>().setFaceExpression(UIMCS_OpertorDialog.FACE_EXPRESSION.INFO);
		dialog_operator.GetComponent<UIMCS_OpertorDialog>().setDialogIndex(7);
		dialog_operator.setText(string.Empty, TextManager.GetText("TUTORIAL_OS_OPERATOR_DIALOG_08"), string.Empty, string.Empty);
		OS_PlayerCoachManager.instance.pauseGame();
		yield return StartCoroutine(dialog_operator.show());
		dialog_operator.close();
		OS_PlayerCoachManager.instance.resumeGame();
	}

	IEnumerator doOperationDialog_08() {
		UIMCSMessageBox dialog_operator = BRANELORSysUtil.createUI<UIMCSMessageBox>("Panel z Comm Operator");
		dialog_operator.GetComponent<UIMCS_OpertorDialog>().setFaceExpression(UIMCS_OpertorDialog.FACE_EXPRESSION.INFO);
		dialog_operator.GetComponent<UIMCS_OpertorDialog>().setDialogIndex(1);
		dialog_operator.setText(string.Empty, TextManager.GetText("TUTORIAL_OS_OPERATOR_DIALOG_09"), string.Empty, string.Empty);
		OS_PlayerCoachManager.instance.pauseGame();
		yield return StartCoroutine(dialog_operator.show());
		dialog_operator.close();
		OS_PlayerCoachManager.instance.resumeGame();
	}

	IEnumerator doOperationDialog_09() {
		UIMCSMessageBox dialog_operator = BRANELORSysUtil.createUI<UIMCSMessageBox>("Panel z Comm Operator");
		dialog_operator.GetComponent<UIMCS_OpertorDialog>().setFaceExpression(UIMCS_OpertorDialog.FACE_EXPRESSION.INFO);
		dialog_operator.GetComponent<UIMCS_OpertorDialog>().setDialogIndex(1);
		dialog_operator.setText(string.Empty, TextManager.GetText("TUTORIAL_OS_OPERATOR_DIALOG_10"), string.Empty, string.Empty);
		OS_PlayerCoachManager.instance.pauseGame();
		yield return StartCoroutine(dialog_operator.show());
		dialog_operator.close();
		OS_PlayerCoachManager.instance.resumeGame();
	}
}
