// The host's scene and prefab table: per scene name and prefab path, the objects with their components
// and the inspector values the code needs. No scene files or art: what is drawn is a blank placeholder.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class SceneTable
{
	public const string FirstScene = "splash";

	public static string Url(string path)
	{
		return "http://localhost:" + Player.Port + "/" + path.TrimStart('/');
	}

	public static void Register()
	{
		Host.Scenes.Clear();
		Host.Prefabs.Clear();

		Host.Prefabs["UI/panel message box"] = () => MessageBox("panel message box", null, "", "", "OK", "Cancel");
		Host.Prefabs["UI/panel no close button message box"] = () => MessageBox("panel no close button message box", null, "", "", "OK", null);
		Host.Prefabs["UI/panel loading"] = () => LoadingPanel("panel loading");
		Host.Prefabs["UI/panel loading wait purchase"] = () => LoadingPanel("panel loading wait purchase");

		RegisterSplash();
		RegisterTitle();
		RegisterHome();
		RegisterSongGame();
		RegisterLobby();
		RegisterBattle();
	}

	// The other areas' scenes and prefabs, each in its own file.
	static partial void RegisterSongGame();
	static partial void RegisterLobby();
	static partial void RegisterBattle();

	// The NGUI root of a scene: UI Root, its camera, and the anchor that popups attach to; beside it the
	// back button's handler, which every scene holds (it does not keep itself across loads).
	static Transform UIRoot()
	{
		// The back button reaches Unity as Escape.
		Host.Make("UIMCSBackButtonHandler", typeof(UIMCSBackButtonHandler));
		GameObject root = Host.Make("UI Root", typeof(UIRoot));
		GameObject camera = Host.Make("Camera", root.transform, typeof(Camera), typeof(UICamera));
		// As NGUI sets its camera up: a world unit a pixel of the 720 px screen (NGUI's root scale and
		// camera size together), seeing the widgets from 10 units before them.
		camera.GetComponent<Camera>().orthographicSize = 360f;
		camera.GetComponent<Camera>().nearClipPlane = -10f;
		GameObject anchor = Host.Make("Anchor", camera.transform, typeof(UIAnchor));
		anchor.tag = "TAG_GUI_ROOT_ANCHOR";
		return anchor.transform;
	}

	static UIPanel Panel(string name, Transform parent)
	{
		return Host.Make(name, parent, typeof(UIPanel)).GetComponent<UIPanel>();
	}

	static UILabel Label(string name, Transform parent, string text)
	{
		UILabel label = Host.Make(name, parent, typeof(UILabel)).GetComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UISprite Sprite(string name, Transform parent, string spriteName)
	{
		UISprite sprite = Host.Make(name, parent, typeof(UISprite)).GetComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	// A button as NGUI makes one: a collider, the button, the message its click sends to the target
	// (its own object when the target is null), and its caption.
	static UIButton Button(string name, Transform parent, GameObject target, string function, string caption)
	{
		GameObject go = Host.Make(name, parent, typeof(BoxCollider), typeof(UIButton), typeof(UIButtonMessage));
		UIButtonMessage message = go.GetComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = function;
		Label("Label", go.transform, caption);
		return go.GetComponent<UIButton>();
	}

	// A popup as the game's prefabs build one: a panel root carrying the box script (the first of
	// scripts, a UIMCSMessageBox) and the others, the title and body labels, and the positive and
	// negative buttons wired to the box. A null caption leaves that button in, switched off.
	static GameObject MessageBox(string name, Transform parent, string title, string body, string positive, string negative, params Type[] scripts)
	{
		List<Type> types = new List<Type> { typeof(UIPanel) };
		types.AddRange(scripts.Length > 0 ? scripts : new Type[] { typeof(UIMCSMessageBox) });
		GameObject root = Host.Make(name, parent, types.ToArray());
		UIMCSMessageBox box = root.GetComponent<UIMCSMessageBox>();
		box.pnlMessageBox = root.GetComponent<UIPanel>();
		box.lblTitle = Label("lblTitle", root.transform, title);
		box.lblBody = Label("lblBody", root.transform, body);
		box.btnPositive = Button("btnPositive", root.transform, root, "onClickBtnPositive", positive ?? "");
		box.btnNegative = Button("btnNegative", root.transform, root, "onClickBtnNegative", negative ?? "");
		if (positive == null)
			Host.SetInactive(box.btnPositive.gameObject);
		if (negative == null)
			Host.SetInactive(box.btnNegative.gameObject);
		return root;
	}

	static GameObject LoadingPanel(string name)
	{
		GameObject root = Host.Make(name, typeof(UIPanel), typeof(UIMCSLoadingPanel));
		Sprite("spinner", root.transform, "loading_spinner");
		return root;
	}

	// Prefabs the given paths name, as the inspector's prefab references.
	static GameObject[] Prefabs(params string[] paths)
	{
		return Array.ConvertAll(paths, Host.LoadPrefab);
	}
}
