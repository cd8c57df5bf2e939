// The host's table, the song game's scenes: `level_video_player` (playback, lyrics, song result),
// `level_stage_progress` (stage cards), `level_room` (feeding, dress-up, photo, webcam), the mini-games
// `level_character_select` and `level_whack_a_mole`, and their popups.
using System.Collections.Generic;
using UnityEngine;
using INV = BD_CharacterPropsManager.INVENTORY_TYPE;
using PROPS = BD_CharacterPropsManager.PROPS;

public static partial class SceneTable
{
	/// <summary>
	/// A partial method returning void: this part supplies its body. It only fills Host.Scenes and
	/// Host.Prefabs with builder delegates and builds nothing itself. Each lambda below makes a
	/// fresh object graph every time it is invoked. Several scene builders load prefabs by the keys
	/// filed here (for example "star coin", "mole hole", "character"), so those keys and the names
	/// passed to Host.LoadPrefab must stay identical.
	/// </summary>
	static partial void RegisterSongGame()
	{
		// Scene names map to the builder methods below. "level_room", "level_character_select" and
		// "level_whack_a_mole" reappear as strings in scene fields and load buttons, so renaming a
		// key means changing those strings too.
		Host.Scenes["level_video_player"] = VideoPlayer;
		Host.Scenes["level_stage_progress"] = StageProgress;
		Host.Scenes["level_room"] = Room;
		Host.Scenes["level_character_select"] = CharacterSelect;
		Host.Scenes["level_whack_a_mole"] = WhackAMole;
		RegisterCloud();

		Host.Prefabs["UI/panel inform virtue message box"] = InformVirtueBox;
		// Music variant of the inform box: a plain message box with Play as positive and Cancel as
		// negative, with no mode buttons, unlike InformVirtueBox.
		Host.Prefabs["UI/panel inform music virtue message box"] = () => MessageBox("panel inform music virtue message box", null, "", "", "Play", "Cancel");
		// Same result box as the song boxes filed in RegisterSingAlong, but without SharePanels
		// wrapped round it.
		Host.Prefabs["UI/panel share finished box"] = () => SongFinishedBox("panel share finished box");
		Host.Prefabs["UI/panel confirm exit game"] = () => MessageBox("panel confirm exit game", null, "Quit", "Quit the game?", "Quit", "Cancel");
		// StarCoin is filed here and fetched again by Room's shooter, and MoleHole fetches the
		// three mole keys below, so these registrations must run before those scenes are built.
		Host.Prefabs["star coin"] = StarCoin;
		Host.Prefabs["inventory cell"] = InventoryCell;
		Host.Prefabs["sticker cell"] = StickerCell;
		// On the GUI layer, where the sticker editor picks its stickers.
		Host.Prefabs["sticker"] = () => { GameObject go = Host.Make("sticker", typeof(UISprite), typeof(BoxCollider), typeof(BD_Sticker)); go.layer = LayerMask.NameToLayer("GUI"); return go; };
		Host.Prefabs["UI/panel edit picture"] = EditPictureBox;
		Host.Prefabs["UI/panel parental gate"] = ParentalGateBox;
		Host.Prefabs["UI/panel level select"] = LevelSelectBox;
		// The landscape variants, which createUI looks for first; the squad game loads the plain paths.
		Host.Prefabs["UI/panel game result lan"] = () => MessageBox("panel game result", null, "Game over", "", "OK", null);
		// Filed under the landscape key, but the root is still named "panel settings".
		Host.Prefabs["UI/panel settings lan"] = PauseBox;
		Host.Prefabs["mole hole"] = MoleHole;
		Host.Prefabs["mole enemy"] = () => Mole("mole enemy", "mole_enemy");
		Host.Prefabs["mole Allabex"] = () => Mole("mole Allabex", "mole_allabex");
		Host.Prefabs["mole Bodhi"] = () => Mole("mole Bodhi", "mole_bodhi");
		Host.Prefabs["character platform"] = CharacterPlatform;
		Host.Prefabs["character"] = () => Host.Make("character", typeof(BD_Character), typeof(Animator));
		// Files the sing-along prefabs, including "preview video player", which AddSingAlong loads
		// while VideoPlayer builds its scene.
		RegisterSingAlong();
	}

	// The song game's pause: the volumes, Continue, and the way to the title or to play again.
	static GameObject PauseBox()
	{
		// Continue is the positive button. The two extra buttons send their method names to root,
		// where SettingsPanelController sits.
		GameObject root = MessageBox("panel settings", null, "Pause", "", "Continue", null, typeof(UIMCSMessageBox), typeof(SettingsPanelController));
		Button("btnGoToTitle", root.transform, root, "onClickGoToTitle", "Title");
		Button("btnRestart", root.transform, root, "onClickRestart", "Play again");
		return root;
	}

	// The song's box before it plays: watch, or sing along (recorded); each sets the mode and answers positive.
	static GameObject InformVirtueBox()
	{
		// Positive is passed as null because the two mode buttons below take its place. Only
		// Cancel is a stock button.
		GameObject root = MessageBox("panel inform virtue message box", null, "", "", null, "Cancel", typeof(UIMCSMessageBox), typeof(BD_InformVirtueMessageBox));
		foreach (string mode in new string[] { "PlayNWatch", "SingAlong" })
		{
			// Two UIButtonMessage components on one button share the same click. The first is
			// given the mode's handler and the second the positive answer.
			GameObject go = Host.Make("btn" + mode, root.transform, typeof(BoxCollider), typeof(UIButtonMessage), typeof(UIButtonMessage));
			UIButtonMessage[] messages = go.GetComponents<UIButtonMessage>();
			messages[0].target = root;
			// The handler name is built from the loop string: "SingAlong" gives
			// "OnClickSingAlong", "PlayNWatch" gives "OnClickPlayNWatch". Renaming either string
			// or either handler breaks the link, because it is resolved by name.
			messages[0].functionName = "OnClick" + mode;
			messages[1].target = root;
			messages[1].functionName = "onClickBtnPositive";
			Label("Label", go.transform, mode == "SingAlong" ? "Sing along" : "Watch");
		}
		return root;
	}

	// The video scene: the movie, its controls and lyrics line; in sing-along the camera capture records.
	static void VideoPlayer()
	{
		// Everything below hangs off the UI anchor. anchor.parent is expected to carry the GUI
		// Camera, which is read at 174.
		Transform anchor = UIRoot();
		GameObject movie = Host.Make("movie", typeof(MediaPlayerCtrl));
		// Five components share one object, so every GetComponent below reads from go.
		// AddSingAlong depends on BD_VideoPlayerSceneController being here.
		GameObject go = Host.Make("BD_VideoPlayerSceneController", typeof(BD_VideoPlayerSceneController), typeof(BD_VideoPlayControl), typeof(BD_VIdeoManagerBehavior), typeof(Capture), typeof(Animator));
		BD_VideoPlayerSceneController c = go.GetComponent<BD_VideoPlayerSceneController>();
		c.CaputureAndroid = go.GetComponent<Capture>();
		BD_VIdeoManagerBehavior behaviour = go.GetComponent<BD_VIdeoManagerBehavior>();
		// The one MediaPlayerCtrl on "movie" is handed to both the manager behaviour and the play
		// control at 178, so they drive the same video.
		behaviour.mediaPlayer = movie.GetComponent<MediaPlayerCtrl>();
		behaviour.targetCamera = anchor.parent.GetComponent<Camera>();

		UIPanel controls = Panel("pnlController", anchor);
		BD_VideoPlayControl play = go.GetComponent<BD_VideoPlayControl>();
		play.mediaPlayer = behaviour.mediaPlayer;
		play.controllerAnimator = go.GetComponent<Animator>();
		play.lblLyrics = Label("lblLyrics", controls.transform, "");
		play.slider = Host.Make("slider", controls.transform, typeof(BoxCollider), typeof(UISlider)).GetComponent<UISlider>();
		play.slider.thumb = Sprite("thumb", play.slider.transform, "slider_thumb").transform;
		GameObject pause = Host.Make("tglPause", controls.transform, typeof(BoxCollider), typeof(UIToggle));
		// NGUI's EventDelegate binds by method name, so "onPlayPauseToggleChange" must match a
		// method on BD_VideoPlayControl. A typo fails only when the toggle changes, not at build
		// time.
		pause.GetComponent<UIToggle>().onChange.Add(new EventDelegate(play, "onPlayPauseToggleChange"));
		// The home button sends "goHome" to the controller object, where any of the five
		// components can answer it.
		Button("btnHome", controls.transform, go, "goHome", "Home");
		// Runs last, once the controller's components exist, because it writes previewPlayerPrefab
		// on the controller and puts its panels beside pnlController under the same anchor.
		AddSingAlong(go, anchor);
	}

	// The song result: the stars counted up, and replay, next song and back to the list.
	static GameObject SongFinishedBox(string name)
	{
		// name becomes the root's name. Three registrations use this box: "panel share finished
		// box" as it is, and the two song finished boxes, which also get SharePanels.
		GameObject root = MessageBox(name, null, "Well done!", "", "OK", null, typeof(UIMCSMessageBox), typeof(BD_SongFinshResultWindow));
		BD_SongFinshResultWindow win = root.GetComponent<BD_SongFinshResultWindow>();
		// "+00" is only the starting text, which BD_SongFinshResultWindow is given through
		// lblStarDeltaCnt.
		win.lblStarDeltaCnt = Label("lblStarDeltaCnt", root.transform, "+00");
		Button("btnReplay", root.transform, root, "OnSongReplay", "Replay");
		Button("btnNext", root.transform, root, "OnSongNext", "Next");
		Button("btnList", root.transform, root, "OnSongReturnToList", "Songs");
		return root;
	}

	// The stage cards, one per level of the star table (and the extra level); a card opens its room.
	static void StageProgress()
	{
		Transform anchor = UIRoot();
		GameObject go = Host.Make("BDStageProgressSceneController", typeof(BDStageProgressSceneController));
		UIPanel panel = Panel("pnlStages", anchor);
		// The cards are children of the inventory window, not of the panel. fx_flipSound is the
		// sound name given to that window.
		GameObject window = Host.Make("inventory window", panel.transform, typeof(BD_InventoryWindow));
		window.GetComponent<BD_InventoryWindow>().fx_flipSound = "fx_flipSound";
		// Seven cards, numbered 1 to 7. Each card stores its stage_level, and each has a sibling
		// "level N" sprite carrying BD_LevelSprite.
		for (int level = 1; level <= 7; level++)
		{
			GameObject card = Host.Make("card " + level, window.transform, typeof(BD_Card), typeof(Animator), typeof(BoxCollider), typeof(UIButton));
			card.GetComponent<BD_Card>().stage_level = level;
			// Every card calls the same controller method by name. The card itself tells it apart
			// only through stage_level.
			card.GetComponent<UIButton>().onClick.Add(new EventDelegate(go.GetComponent<BDStageProgressSceneController>(), "onClickStageCard"));
			Sprite("back card", card.transform, "card_back");
			Label("front card", card.transform, "Stage " + level);
			Host.Make("level " + level, window.transform, typeof(UISprite), typeof(BD_LevelSprite));
		}
		Button("btnBack", panel.transform, go, "onClickBackBtn", "Back");
	}

	// The room: the character fed with stars, its HUD, the dress-up panel, the camera view and shutter.
	static void Room()
	{
		Transform anchor = UIRoot();
		// The four room managers share one object, so the calls below reach each one through
		// managers.
		GameObject managers = Host.Make("room managers", typeof(BD_StageCharacterManager), typeof(BD_CharacterPropsManager), typeof(BD_SaveManager), typeof(BD_StickerManager));
		// Starts with an empty stage table, zero entries, rather than null.
		managers.GetComponent<BD_StageCharacterManager>().stageCharInfo = new DB_StageCharInfo[0];
		BD_CharacterPropsManager props = managers.GetComponent<BD_CharacterPropsManager>();
		// Must run before the anchor loop below, which reads props.inventoryDB[level].itemsList.
		RoomInventory(props);
		managers.GetComponent<BD_StickerManager>().stickerSets = StickerSets();
		// Saves the photo to the gallery.
		Host.Make("BRANELORCameraUtil", typeof(BRANELORCameraUtil));

		// The shakable sits on the character object itself, and that component is what is handed
		// over as shakableCamera.
		GameObject stage = Host.Make("stage character", typeof(BD_StageCharacter), typeof(BRANELOR_Shakable));
		BD_StageCharacter character = stage.GetComponent<BD_StageCharacter>();
		character.fx_mutating = Host.Make("fx_mutating", stage.transform);
		character.shakableCamera = stage.GetComponent<BRANELOR_Shakable>();
		character.sfx_mutate = "sfx_mutate";
		// Seven anchors, one per level, each with its own Animator. The sprite name is
		// zero-padded: i = 0 gives "allabex_s01" and i = 6 gives "allabex_s07".
		character.charAnchors = new BD_CharacterAnchor[7];
		for (int i = 0; i < 7; i++)
		{
			GameObject a = Host.Make("character level " + (i + 1), stage.transform, typeof(BD_CharacterAnchor), typeof(Animator));
			a.GetComponent<BD_CharacterAnchor>().charAnimators = new Animator[] { a.GetComponent<Animator>() };
			a.GetComponent<BD_CharacterAnchor>().idleState = "idle";
			character.charAnchors[i] = a.GetComponent<BD_CharacterAnchor>();
			Sprite("sprite", a.transform, "allabex_s" + (i + 1).ToString("00"));
			List<BD_InventoryDBItem> items = new List<BD_InventoryDBItem>();
			// The anchor's items run from its own level down to level index 1, and index 0 is
			// included only for the first anchor. For i = 0 the list is level 0's five items. For
			// i = 3 it is levels 3, 2 and 1, which means stages 4, 3 and 2, nine items, and stage
			// 1's items are left out.
			for (int level = i; level >= (i == 0 ? 0 : 1); level--)
				items.AddRange(props.inventoryDB[level].itemsList);
			CharacterProps(a.transform, items);
		}

		GameObject go = Host.Make("BRANELORRoomSceneController", typeof(BRANELORRoomSceneController));
		BRANELORRoomSceneController room = go.GetComponent<BRANELORRoomSceneController>();
		room.sceneBGM = "bgm_stage";
		room.stageCharacter = character;
		// The terms box it keeps as the home does, switched off (the room never asks for it).
		GameObject eula = MessageBox("eulabox", go.transform, "Terms of use", "", "Agree", "Cancel", typeof(EULAPanelController), typeof(BRANELORWebViewBounds));
		eula.GetComponent<EULAPanelController>().chkAgreed = Host.Make("chkAgreed", eula.transform, typeof(BoxCollider), typeof(UICheckbox)).GetComponent<UICheckbox>();
		// Switched off after its checkbox is added, so the box exists but stays hidden.
		Host.SetInactive(eula);
		room.eulabox = eula.GetComponent<EULAPanelController>();
		room.pnlContents = Panel("pnlContents", anchor);
		Transform contents = room.pnlContents.transform;
		room.pnlLoading = Panel("pnlLoading", anchor);
		// Both loading panels are made and then switched off, so the room opens with only
		// pnlContents showing.
		Host.SetInactive(room.pnlLoading.gameObject);
		room.pnlLoadingWaitPurchasing = Panel("pnlLoadingWaitPurchasing", anchor);
		Host.SetInactive(room.pnlLoadingWaitPurchasing.gameObject);

		GameObject shooter = Host.Make("shooter", contents, typeof(BD_StarCoinShooter));
		BD_StarCoinShooter s = shooter.GetComponent<BD_StarCoinShooter>();
		// Taken from the prefab built by StarCoin. Its PoolableObject is what the shooter
		// receives.
		s.coinPrefab = Host.LoadPrefab("star coin").GetComponent<PoolableObject>();
		s.parentPanel = room.pnlContents;
		// Coins fly from the shooter's own transform toward the stage character, inside
		// pnlContents.
		s.target = stage.transform;
		s.from = shooter.transform;
		room.shooter = s;
		Button("btnStarCoin", contents, go, "onClickStarCoin", "Feed");
		// One hold button with two messages: press calls onPressCharacter and release calls
		// onReleaseCharacter on the controller.
		GameObject press = Host.Make("btnFeedHold", contents, typeof(BoxCollider), typeof(UIButtonMessage), typeof(UIButtonMessage));
		UIButtonMessage[] held = press.GetComponents<UIButtonMessage>();
		held[0].target = go; held[0].functionName = "onPressCharacter"; held[0].trigger = UIButtonMessage.Trigger.OnPress;
		held[1].target = go; held[1].functionName = "onReleaseCharacter"; held[1].trigger = UIButtonMessage.Trigger.OnRelease;

		// One hud object carries both the level progress and the star stat. Their labels and
		// trophy are its children.
		GameObject hud = Host.Make("hud", contents, typeof(BD_LevelProgress), typeof(BD_MyStat));
		BD_LevelProgress progress = hud.GetComponent<BD_LevelProgress>();
		progress.lblLevel = Label("lblLevel", hud.transform, "");
		progress.lblProgress = Label("lblProgress", hud.transform, "");
		progress.trophy = Sprite("trophy", hud.transform, "trophy");
		BD_MyStat stat = hud.GetComponent<BD_MyStat>();
		stat.lblStar = Label("lblStar", hud.transform, "");
		stat.sfx_starChanged = "sfx_starChanged";
		GameObject budget = Host.Make("budget", contents, typeof(BD_BudgetPanel));
		// Six labels under budget, named lblLevelStars0 to lblLevelStars5.
		for (int i = 0; i < 6; i++)
			Label("lblLevelStars" + i, budget.transform, "");

		RoomInventoryPanel(contents);

		Button("btnBack", contents, go, "onClickBackBtn", "Back");
		// A load-scene button that opens the stage cards, with no handler on the controller. Its
		// label is attached at 297 by finding the child just made by name.
		Host.Make("btnStages", contents, typeof(BoxCollider), typeof(UIButtonMessage), typeof(UIMCSLoadSceneBtn)).GetComponent<UIMCSLoadSceneBtn>().nextScene = "level_stage_progress";
		Label("Label", contents.Find("btnStages"), "Stages");
		// Same pattern as btnStages: this one opens the character select, whose previousScene at
		// 491 leads back here.
		Host.Make("btnMiniGame", contents, typeof(BoxCollider), typeof(UIButtonMessage), typeof(UIMCSLoadSceneBtn)).GetComponent<UIMCSLoadSceneBtn>().nextScene = "level_character_select";
		Label("Label", contents.Find("btnMiniGame"), "Mini-game");
		// The two UIButtonMessage components get no target, so NGUI sends them to the button's own
		// object, where MCSUI_ParentalGateButton sits. That gate then calls
		// onClickContactCSByEmail on the controller.
		GameObject gate = Host.Make("btnContactCS", contents, typeof(BoxCollider), typeof(UIButtonMessage), typeof(UIButtonMessage), typeof(MCSUI_ParentalGateButton));
		UIButtonMessage[] gateMessages = gate.GetComponents<UIButtonMessage>();
		gateMessages[0].functionName = "parentalGateOnPress"; gateMessages[0].trigger = UIButtonMessage.Trigger.OnPress;
		gateMessages[1].functionName = "parentalGateOnRelease"; gateMessages[1].trigger = UIButtonMessage.Trigger.OnRelease;
		gate.GetComponent<MCSUI_ParentalGateButton>().target = go;
		gate.GetComponent<MCSUI_ParentalGateButton>().functionName = "onClickContactCSByEmail";
		Label("Label", gate.transform, "Contact us");

		GameObject cam = Host.Make("webcam", contents, typeof(UITexture), typeof(UIStretch), typeof(BRANELORWebcam));
		room.webcamRoot = cam.GetComponent<BRANELORWebcam>();
		GameObject shutter = Button("btnShutter", contents, go, "onClickShutter", "Photo").gameObject;
		// The shutter is the only object listed to hide while pictures are taken.
		room.hideWhenPicturesTaken = new GameObject[] { shutter };
	}

	// Each level's equipped items and the items it offers (level 1 all open, the next levels their last
	// one locked), typed by the part of the character they go on.
	static void RoomInventory(BD_CharacterPropsManager props)
	{
		// Seven inventory entries, one per level. Each starts in the original outfit with an empty
		// props list.
		props.inventoryInfo = new List<BD_InventoryInfo>();
		for (int i = 0; i < 7; i++)
			props.inventoryInfo.Add(new BD_InventoryInfo { outfit = BD_CharacterPropsManager.PROPS.BD_PROP_01_OUTFIT_ORIGINAL, props = new List<BD_CharacterPropsManager.PROPS>() });
		BD_InventoryDBItem[][] levels = {
			new BD_InventoryDBItem[] { InventoryItem(INV.OUTFIT, PROPS.BD_PROP_01_OUTFIT_ORIGINAL), InventoryItem(INV.OUTFIT, PROPS.BD_PROP_01_OUTFIT_ONE_PIECE), InventoryItem(INV.HAT, PROPS.BD_PROP_01_HAT_RABBIT),
				InventoryItem(INV.HAND, PROPS.BD_PROP_01_HAND_RATTLE), InventoryItem(INV.PROP, PROPS.BD_PROP_01_PROP_MOBILE) },
			new BD_InventoryDBItem[] { InventoryItem(INV.HAT, PROPS.BD_PROP_02_HAT_BERET), InventoryItem(INV.HAND, PROPS.BD_PROP_02_HAND_FOLDING_FAN), InventoryItem(INV.PROP, PROPS.BD_PROP_02_PROP_RACE_CAR_TOY) },
			new BD_InventoryDBItem[] { InventoryItem(INV.HAT, PROPS.BD_PROP_03_HAT_S3_Police_Hat), InventoryItem(INV.HAND, PROPS.BD_PROP_03_HAND_S3_Baseball_Bat), InventoryItem(INV.PROP, PROPS.BD_PROP_03_PROP_S3_Soccerball) },
			new BD_InventoryDBItem[] { InventoryItem(INV.HAT, PROPS.BD_PROP_04_HAT_S4_Grass_Headband), InventoryItem(INV.HAND, PROPS.BD_PROP_04_HAND_S4_Rose), InventoryItem(INV.PROP, PROPS.BD_PROP_04_PROP_S4_Guitar) },
			new BD_InventoryDBItem[] { InventoryItem(INV.HAT, PROPS.BD_PROP_05_HAT_S5_Pirate_Hat), InventoryItem(INV.OUTFIT, PROPS.BD_PROP_05_OUTFIT_S5_Pirate_Outfit), InventoryItem(INV.PROP, PROPS.BD_PROP_05_PROP_S5_Boombox) },
			new BD_InventoryDBItem[] { InventoryItem(INV.HAT, PROPS.BD_PROP_06_HAT_S6_Wizard_Hat), InventoryItem(INV.HAND, PROPS.BD_PROP_06_HAND_S6_Wand), InventoryItem(INV.PROP, PROPS.BD_PROP_06_PROP_S6_Magic_Box) },
			new BD_InventoryDBItem[] { InventoryItem(INV.HAT, PROPS.BD_PROP_07_HAT_S7_Iron_Helmet), InventoryItem(INV.HAND, PROPS.BD_PROP_07_HAND_S7_Light_Sword), InventoryItem(INV.OUTFIT, PROPS.BD_PROP_07_OUTFIT_IRON_ARMOR) },
		};
		// levels has seven rows, matching the seven inventoryDB slots and the anchors in Room.
		// Adding a row needs all three counts changed.
		props.inventoryDB = new BD_InventoryDB[7];
		for (int i = 0; i < 7; i++)
		{
			props.inventoryDB[i] = new BD_InventoryDB { itemsList = new List<BD_InventoryDBItem>(levels[i]) };
			for (int k = 0; k < levels[i].Length; k++)
			{
				levels[i][k].stage = i + 1;
				// Stage 1 has every item open. Any later stage has every item open except its
				// last. Stage 2, for example, opens the beret and the folding fan and locks the
				// race car toy. Stage numbers are the row index plus 1.
				levels[i][k].unlocked = i == 0 || k < levels[i].Length - 1;
			}
		}
	}

	/// <summary>
	/// Fills only type and prop. stage and unlocked keep their defaults until RoomInventory's loop
	/// sets them.
	/// </summary>
	static BD_InventoryDBItem InventoryItem(INV type, PROPS prop)
	{
		return new BD_InventoryDBItem { propType = type, prop = prop };
	}

	// What the character wears, under its anchor: one object per item it can wear, showing the item
	// while it is worn, and the hair, hidden under any of its hats.
	static void CharacterProps(Transform anchor, List<BD_InventoryDBItem> items)
	{
		GameObject hair = Host.Make("hair", anchor, typeof(BD_ActivePropParent));
		BD_ActivePropParent parent = hair.GetComponent<BD_ActivePropParent>();
		// With "except", the hair is tied to exactly the hat props found in this anchor's items at
		// 355, so a hat from a level outside those items is not in the list.
		parent.activeWhen = BD_ActivePropParent.ToggleMode.except;
		parent.props = items.FindAll(item => item.propType == BD_CharacterPropsManager.INVENTORY_TYPE.HAT).ConvertAll(item => item.prop);
		parent.transforms = new Transform[] { Sprite("sprite", hair.transform, "allabex_hair").transform };
		foreach (BD_InventoryDBItem item in items)
		{
			// Each item object and its sprite are named after the enum value, for example
			// "BD_PROP_02_HAT_BERET". The sprite atlas needs a sprite by that exact name.
			GameObject go = Host.Make(item.prop.ToString(), anchor, typeof(BDpropActiveToggle));
			go.GetComponent<BDpropActiveToggle>().activeProp = item.prop;
			Sprite("sprite", go.transform, item.prop.ToString());
		}
	}

	static DBStickerSet[] StickerSets()
	{
		// Seven sticker sets, each with a heart and a star. Every heart is unlocked, but only the
		// first set's star is: for i = 2 the set holds an unlocked "sticker_heart_3" and a locked
		// "sticker_star_3".
		DBStickerSet[] sets = new DBStickerSet[7];
		for (int i = 0; i < 7; i++)
			sets[i] = new DBStickerSet { stickers = new BDStickerInfo[] {
				new BDStickerInfo { sprite = "sticker_heart_" + (i + 1), unlocked = true },
				new BDStickerInfo { sprite = "sticker_star_" + (i + 1), unlocked = i == 0 },
			} };
		return sets;
	}

	// The dress-up panel: its toggle, three tabs and a grid per tab.
	static void RoomInventoryPanel(Transform contents)
	{
		GameObject go = Host.Make("inventory panel", contents, typeof(BD_InventoryPanel), typeof(Animator));
		BD_InventoryPanel panel = go.GetComponent<BD_InventoryPanel>();
		panel.cellPrefab = Host.LoadPrefab("inventory cell").GetComponent<BD_InventoryDBThumb>();
		Button("btnInventory", go.transform, go, "onToggleInventorypanel", "Dress up");
		GameObject coach = Host.Make("coach mark", go.transform, typeof(BDCoachMarkAllabexProps));
		// The coach mark's count is kept under the persistent key "DF_COACH_ALLABEX_PROPS", and
		// the mark is shown until that count reaches 2.
		coach.GetComponent<BDCoachMarkAllabexProps>().coachCount = new BRANELORPersistentInt { DF_KEY = "DF_COACH_ALLABEX_PROPS" };
		coach.GetComponent<BDCoachMarkAllabexProps>().showUntilCnt = 2;
		Sprite("hand", coach.transform, "coach_hand");
		string[] tabs = { "outfit", "hat", "props" };
		panel.grids = new UIGrid[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject tab = Host.Make("tab " + tabs[i], go.transform, typeof(BoxCollider), typeof(UIToggle), typeof(BD_InventoryTab));
			// The loop index is cast to INVENTORY_TAB, so the order "outfit", "hat", "props" has
			// to match that enum's values 0 to 2. grids[i] is the page for the same tab.
			tab.GetComponent<BD_InventoryTab>().tab = (BD_InventoryTab.INVENTORY_TAB)i;
			// Every tab notifies the panel by the method name "onToggleInventoryTab". The panel
			// tells the tabs apart through BD_InventoryTab.tab.
			tab.GetComponent<UIToggle>().onChange.Add(new EventDelegate(panel, "onToggleInventoryTab"));
			Label("Label", tab.transform, tabs[i]);
			GameObject page = Host.Make("page " + tabs[i], go.transform);
			panel.grids[i] = Host.Make("grid", page.transform, typeof(UIGrid)).GetComponent<UIGrid>();
		}
	}

	static GameObject InventoryCell()
	{
		// The cell prefab that RoomInventoryPanel hands to the dress-up panel. The cell's own
		// object is its contentsPanel.
		GameObject go = Host.Make("inventory cell", typeof(BD_InventoryDBThumb));
		BD_InventoryDBThumb cell = go.GetComponent<BD_InventoryDBThumb>();
		cell.contentsPanel = go;
		// The thumbnail starts with an empty sprite name.
		cell.thumb = Sprite("thumb", go.transform, "");
		cell.spriteLock = Sprite("spriteLock", go.transform, "icon_lock");
		GameObject toggle = Host.Make("toggle", go.transform, typeof(BoxCollider), typeof(UIToggle));
		cell.toggle = toggle.GetComponent<UIToggle>();
		// The toggle reports changes to the cell by name, "OnToggleItem".
		cell.toggle.onChange.Add(new EventDelegate(cell, "OnToggleItem"));
		return go;
	}

	static GameObject StarCoin()
	{
		// Poolable, because the shooter takes this prefab's PoolableObject as coinPrefab.
		GameObject go = Host.Make("star coin", typeof(PoolableObject), typeof(BD_StarCoinBullet));
		BD_StarCoinBullet coin = go.GetComponent<BD_StarCoinBullet>();
		coin.starCoin = Sprite("starCoin", go.transform, "star_coin").transform;
		coin.fxPick = Host.Make("fxPick", go.transform);
		coin.trailRenderer = Host.Make("trail", go.transform, typeof(TrailRenderer)).GetComponent<TrailRenderer>();
		coin.magnetRadius = 10f;
		coin.descreaseSpeed = 0.1f;
		coin.destroyTime = 0.3f;
		return go;
	}

	// The photo just taken, the stickers to put on it, the trash and the save button.
	static GameObject EditPictureBox()
	{
		// A stock box with Done as its only positive button. BD_EditPicturePanel shares the root
		// with the box component.
		GameObject root = MessageBox("panel edit picture", null, "", "", "Done", null, typeof(UIMCSMessageBox), typeof(BD_EditPicturePanel));
		BD_EditPicturePanel edit = root.GetComponent<BD_EditPicturePanel>();
		// Picked by a touch; its Awake finds the camera.
		Host.LeaveUnset(edit, "selectedSticker", "guicam");
		edit.target = Host.Make("photo", root.transform, typeof(UITexture)).GetComponent<UITexture>();
		// Uses the "sticker" prefab registered on the GUI layer. The edit panel's stickers go
		// under stickerAnchor.
		edit.stickerPrefab = Host.LoadPrefab("sticker").GetComponent<BD_Sticker>();
		edit.stickerAnchor = Panel("stickerAnchor", root.transform);
		edit.panelLoading = Panel("panelLoading", root.transform);
		Sprite("spinner", edit.panelLoading.transform, "loading_spinner");
		GameObject stickers = Host.Make("sticker panel", root.transform, typeof(BD_StickerPanel), typeof(Animator));
		// Sticker cells come from the "sticker cell" prefab built by StickerCell, laid out in this
		// panel's grid.
		stickers.GetComponent<BD_StickerPanel>().cellPrefab = Host.LoadPrefab("sticker cell").GetComponent<BD_StickerDBThumb>();
		stickers.GetComponent<BD_StickerPanel>().grid = Host.Make("grid", stickers.transform, typeof(UIGrid)).GetComponent<UIGrid>();
		Button("btnStickers", stickers.transform, stickers, "onToggleInventorypanel", "Stickers");
		// The bin at the screen's bottom right (1200, 80 on screen); its sprite shows while a sticker is
		// picked, and a sticker let go on it is thrown away.
		GameObject trash = Host.Make("trash", root.transform, typeof(BD_StickerTrash));
		// An offset from the box's centre. With that centre at (640, 360), 640 + 560 = 1200 and
		// 360 − 280 = 80.
		trash.transform.localPosition = new Vector3(560f, -280f, 0f);
		BD_StickerTrash bin = trash.GetComponent<BD_StickerTrash>();
		Host.LeaveUnset(bin, "stickerToBeDeleted");
		bin.sprteTrashbin = Sprite("sprteTrashbin", trash.transform, "trashbin");
		// The save button sends "onClickSavePhotoRoll" to the root, where BD_EditPicturePanel
		// sits.
		Button("btnSave", root.transform, root, "onClickSavePhotoRoll", "Save");
		return root;
	}

	static GameObject StickerCell()
	{
		// The message has a function name but no target, so NGUI sends "onClickSticker" to this
		// object, where BD_StickerDBThumb sits.
		GameObject go = Host.Make("sticker cell", typeof(BoxCollider), typeof(UIButton), typeof(UIButtonMessage), typeof(BD_StickerDBThumb));
		go.GetComponent<UIButtonMessage>().functionName = "onClickSticker";
		BD_StickerDBThumb cell = go.GetComponent<BD_StickerDBThumb>();
		cell.contentsPanel = go;
		cell.btn = go.GetComponent<UIButton>();
		cell.thumb = Sprite("thumb", go.transform, "");
		cell.spriteLock = Sprite("spriteLock", go.transform, "icon_lock");
		return go;
	}

	// Hold the button while three bars fill; letting go early cancels.
	static GameObject ParentalGateBox()
	{
		// Both stock buttons are null. Holding the bars is the only way forward.
		GameObject root = MessageBox("panel parental gate", null, "Ask a grown-up", "Hold the button until the bars are full.", null, null, typeof(UIMCSMessageBox), typeof(BD_ParentalGateWindow));
		BD_ParentalGateWindow gate = root.GetComponent<BD_ParentalGateWindow>();
		gate.panel = Host.Make("panel", root.transform).transform;
		// The panel's starting position, 800 units straight down.
		gate.initPosition = new Vector3(0f, -800f, 0f);
		gate.progesses = new BD_ParentalGateProgress[3];
		for (int i = 0; i < 3; i++)
		{
			// Three bars, each with a duration of 1. Their labels read "1s", "2s" and "3s", built
			// from i + 1.
			GameObject bar = Host.Make("progress " + (i + 1), gate.panel, typeof(BD_ParentalGateProgress));
			BD_ParentalGateProgress p = bar.GetComponent<BD_ParentalGateProgress>();
			p.foreGround = Sprite("foreGround", bar.transform, "gate_bar");
			p.lblSec = Label("lblSec", bar.transform, (i + 1) + "s");
			p.duration = 1f;
			gate.progesses[i] = p;
		}
		return root;
	}

	// Character select: the platforms of BD_CharacterManager's characters and the level box.
	static void CharacterSelect()
	{
		Transform anchor = UIRoot();
		GameObject go = Host.Make("BDCharacterSelectSceneController", typeof(BDCharacterSelectSceneController), typeof(BD_CharacterManager));
		BDCharacterSelectSceneController c = go.GetComponent<BDCharacterSelectSceneController>();
		// Both scene names match keys in Host.Scenes: back leads to the room and play leads to
		// whack-a-mole.
		c.previousScene = "level_room";
		// The same character list as WhackAMole's manager gets at 552, so both scenes index the
		// characters alike.
		Characters(go.GetComponent<BD_CharacterManager>());
		c.gameScene = "level_whack_a_mole";
		UIPanel panel = Panel("pnlCharacters", anchor);
		GameObject platforms = Host.Make("platforms", panel.transform, typeof(BD_CharacterSelectPlatform));
		platforms.GetComponent<BD_CharacterSelectPlatform>().platform_prefab = Host.LoadPrefab("character platform");
		// UICenterOnChild on the grid works with each platform's UICenterOnClick, so a tap centres
		// that platform.
		Host.Make("grid", platforms.transform, typeof(UIGrid), typeof(UICenterOnChild));
		// Play only opens the difficulty choice, "onClickSelectLevelDifficulty" on the controller.
		Button("btnPlay", panel.transform, go, "onClickSelectLevelDifficulty", "Play");
	}

	static GameObject CharacterPlatform()
	{
		// A tap centres the carousel on it, which selects its character when that one is open.
		GameObject go = Host.Make("character platform", typeof(BD_CharacterPlatform), typeof(Animator), typeof(BoxCollider), typeof(UICenterOnClick));
		BD_CharacterPlatform p = go.GetComponent<BD_CharacterPlatform>();
		// The container is where a platform's character is placed. spriteLockedIcon is the lock
		// shown on closed ones.
		p.characterContainerTransform = Host.Make("container", go.transform).transform;
		p.spriteLockedIcon = Sprite("spriteLockedIcon", go.transform, "icon_lock");
		return go;
	}

	// The mole characters to play with: the first open, the second opened by a score of 5; a hole's
	// friend moles are theirs, in the same order.
	static void Characters(BD_CharacterManager manager)
	{
		// Both characters share this one "character" prefab.
		BD_Character prefab = Host.LoadPrefab("character").GetComponent<BD_Character>();
		manager.characters = new List<BD_CharacterDB> {
			new BD_CharacterDB { name = "Allabex", characterPrefab = prefab, defaultUnlocked = true },
			new BD_CharacterDB { name = "Bodhi", characterPrefab = prefab, unlock_condition = BD_CharacterDB.CHAR_UNLOCK_CONDITION.final_score, unlock_value = 5 },
		};
	}

	static GameObject LevelSelectBox()
	{
		// Only a Back button. The three difficulty buttons below replace a positive answer.
		GameObject root = MessageBox("panel level select", null, "Choose a level", "", null, "Back", typeof(UIMCSMessageBox), typeof(BD_LevelDifficultySelectWindow));
		root.GetComponent<BD_LevelDifficultySelectWindow>().selectedCharacterHolder = Host.Make("character", root.transform).transform;
		string[] names = { "easy", "normal", "hard" };
		for (int i = 0; i < 3; i++)
		{
			GameObject b = Host.Make("btn" + names[i], root.transform, typeof(BoxCollider), typeof(UIButton), typeof(BD_LevelDifficultySelectBtn));
			// The index is cast to DIFFICULITY, so "easy", "normal", "hard" must keep the order of
			// that enum's values 0 to 2.
			b.GetComponent<BD_LevelDifficultySelectBtn>().targetDifficulty = (BD_LevelManager.DIFFICULITY)i;
			// All three buttons call the window by name. Each button's BD_LevelDifficultySelectBtn
			// carries its own difficulty.
			b.GetComponent<UIButton>().onClick.Add(new EventDelegate(root.GetComponent<BD_LevelDifficultySelectWindow>(), "onClickLevelDifficultyBtn"));
			Label("Label", b.transform, names[i]);
		}
		return root;
	}

	// Whack-a-mole: nine holes, the lives, the time and hits, and the result box at the end.
	static void WhackAMole()
	{
		Transform anchor = UIRoot();
		// Controller, result manager, effects and characters share one object, so the lookups at
		// 542 and 552 read from go.
		GameObject go = Host.Make("BDGameController", typeof(BDGameController), typeof(BD_GameResultManager), typeof(OS_EffectManager), typeof(BD_CharacterManager));
		BDGameController game = go.GetComponent<BDGameController>();
		game.holePrefab = Host.LoadPrefab("mole hole");
		// Nine empty children, "hole 0" to "hole 8", mark the places. holePrefab is given
		// separately.
		game.holesParent = Host.Make("holes").transform;
		for (int i = 0; i < 9; i++)
			Host.Make("hole " + i, game.holesParent).transform.localPosition = new Vector3(i % 3 * 3f, i / 3 * 3f, 0f);
		// Looking at the holes from the front: their rows at 144, 360 and 576 px up the screen, the
		// columns at 424, 640 and 856 px across.
		GameObject camera = Host.Make("Main Camera", typeof(Camera));
		// Centred on the middle hole, i = 4 at (3, 3), and drawn back 10 units.
		camera.transform.position = new Vector3(3f, 3f, -10f);
		// The round's total time is set to 20.
		game.totalGameTime = 20f;
		Characters(go.GetComponent<BD_CharacterManager>());
		game.sfx_badhit = "sfx_badhit";
		game.sfxTimeRow = "sfxTimeRow";
		game.pnlCountdown = Panel("pnlCountdown", anchor);
		// The countdown panel's Animator is added after Panel has made it.
		game.pnlCountdown.gameObject.AddComponent<Animator>();
		game.lifePanel = Host.Make("lifes", anchor, typeof(BD_LifePanel)).GetComponent<BD_LifePanel>();
		// Three hearts, each with its own Animator and BD_LifeIndicator, under the life panel.
		for (int i = 0; i < 3; i++)
		{
			GameObject life = Sprite("life " + i, game.lifePanel.transform, "heart").gameObject;
			life.AddComponent<Animator>();
			life.AddComponent<BD_LifeIndicator>();
		}

		UIPanel hudPanel = Panel("pnlHUD", anchor);
		BD_UI_HUD hud = hudPanel.gameObject.AddComponent<BD_UI_HUD>();
		hud.pnlContents = hudPanel;
		hud.lblTime = Label("lblTime", hudPanel.transform, "");
		hud.lblKillCnt = Label("lblKillCnt", hudPanel.transform, "");
		// The HUD's kill-count Animator lives on the HUD panel itself, not on the label.
		hud.animKillCnt = hudPanel.gameObject.AddComponent<Animator>();

		GameObject input = Host.Make("input", typeof(BD_ControlInput));
		input.GetComponent<BD_ControlInput>().gameMainCamera = camera.GetComponent<Camera>();
		// Input gets two cameras: the game camera made at 549 for the holes, and the GUI camera
		// found, as in VideoPlayer, on the anchor's parent.
		input.GetComponent<BD_ControlInput>().GUICamera = anchor.parent.GetComponent<Camera>();
	}

	static GameObject MoleHole()
	{
		GameObject go = Host.Make("mole hole", typeof(BD_WA_Hole), typeof(Animator));
		BD_WA_Hole hole = go.GetComponent<BD_WA_Hole>();
		hole.char_parent = Host.Make("char_parent", go.transform).transform;
		// One enemy kind, and two friend moles in character order: Allabex, then Bodhi.
		hole.mole_enemies = new List<PoolableObject> { Host.LoadPrefab("mole enemy").GetComponent<PoolableObject>() };
		hole.mole_characters = new List<PoolableObject> { Host.LoadPrefab("mole Allabex").GetComponent<PoolableObject>(), Host.LoadPrefab("mole Bodhi").GetComponent<PoolableObject>() };
		// The hole's four timing caps, in the same unit as the game's other times.
		hole.goingUpTimeMax = 0.2f;
		hole.goingDownTimeMax = 0.2f;
		hole.hitTimeMax = 0.3f;
		hole.stunTimeMax = 0.5f;
		return go;
	}

	static GameObject Mole(string name, string sprite)
	{
		GameObject go = Host.Make(name, typeof(PoolableObject), typeof(BD_MoleCharacter), typeof(BoxCollider), typeof(Animator));
		// The mole's animator list holds just its own Animator.
		go.GetComponent<BD_MoleCharacter>().animators = new Animator[] { go.GetComponent<Animator>() };
		// Unity throws if this tag is not defined in the project's tag list, so the tag must exist
		// there.
		go.tag = "TAG_BD_MOLE";
		Sprite("sprite", go.transform, sprite);
		return go;
	}
}
