// The host's player: data folders, the first scene, the frame loop, the screen as text and taps.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Player
{
	public const int Port = 18480;

	// A clean engine with its data folders under this folder, and the host's tables.
	public static void Setup(string dataFolder)
	{
		Host.Reset();
		Host.PersistentDataPath = Path.Combine(dataFolder, "persistent");
		Host.TemporaryCachePath = Path.Combine(dataFolder, "cache");
		Directory.CreateDirectory(Host.PersistentDataPath);
		Directory.CreateDirectory(Host.TemporaryCachePath);
		SceneTable.Register();
	}

	// Loads the first scene and lets it run its first second.
	public static void Begin()
	{
		Host.LoadScene(SceneTable.FirstScene);
		Host.Run(1f);
	}

	// Runs one command: show, tap NAME, hold NAME SECONDS, touch X Y, type NAME TEXT, back, wait SECONDS, quit. False when the player should stop.
	public static bool Execute(string command)
	{
		if (command.Length == 0)
			return true;
		string[] parts = command.Split(new char[] { ' ' }, 2);
		string arg = parts.Length > 1 ? parts[1].Trim() : "";
		switch (parts[0])
		{
		case "show":
			Console.WriteLine(Screen());
			return true;
		case "tap":
			if (!Tap(arg))
				Console.WriteLine("nothing to tap: " + arg);
			Host.Run(0.5f);
			Console.WriteLine(Screen());
			return true;
		case "type":
			string[] field = arg.Split(new char[] { ' ' }, 2);
			if (!Type(field[0], field.Length > 1 ? field[1] : ""))
				Console.WriteLine("no input field: " + field[0]);
			Host.Run(0.5f);
			Console.WriteLine(Screen());
			return true;
		case "hold":
			int cut = arg.LastIndexOf(' ');
			if (cut < 0 || !Hold(arg.Substring(0, cut), float.Parse(arg.Substring(cut + 1), CultureInfo.InvariantCulture)))
				Console.WriteLine("nothing to hold: " + arg);
			Console.WriteLine(Screen());
			return true;
		case "touch":
			string[] xy = arg.Split(' ');
			Gesture.RaiseTouchDown(new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture)));
			Host.Run(0.5f);
			Console.WriteLine(Screen());
			return true;
		case "back":
			Input.SetKeyDownForOneFrame(KeyCode.Escape);
			Host.Run(0.5f);
			Console.WriteLine(Screen());
			return true;
		case "wait":
			Host.Run(float.Parse(arg, CultureInfo.InvariantCulture));
			Console.WriteLine(Screen());
			return true;
		case "quit":
			return false;
		default:
			Console.WriteLine("commands: show, tap NAME, hold NAME SECONDS, touch X Y, type NAME TEXT, back, wait SECONDS, quit");
			return true;
		}
	}

	// A tap on the active object so named, as NGUI's camera delivers it; else the message sent to the
	// scene's scripts that handle it, as a button wired to it would.
	public static bool Tap(string name)
	{
		if (EtceteraAndroid.openAlert != null && EtceteraAndroid.tapAlertButton(name))
			return true;
		GameObject target = FindActive(name);
		if (target != null)
		{
			Collider hit = target.GetComponent<Collider>();
			if (hit != null && !hit.enabled)
				return false;
			UICamera.Notify(target, "OnPress", true);
			UICamera.Notify(target, "OnPress", false);
			UICamera.Notify(target, "OnClick", null);
			return true;
		}
		bool handled = false;
		foreach (MonoBehaviour b in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
			if (b.enabled && HasMethod(b, name))
			{
				b.SendMessage(name, SendMessageOptions.DontRequireReceiver);
				handled = true;
				break;
			}
		return handled;
	}

	// A press on the active object so named, held for that long in game time, then let go.
	public static bool Hold(string name, float seconds)
	{
		GameObject target = FindActive(name);
		if (target == null)
			return false;
		UICamera.Notify(target, "OnPress", true);
		Host.Run(seconds);
		UICamera.Notify(target, "OnPress", false);
		UICamera.Notify(target, "OnClick", null);
		Host.Run(0.5f);
		return true;
	}

	// Text typed into the active input field so named, as the device keyboard enters it.
	public static bool Type(string name, string text)
	{
		UIInput input = UnityEngine.Object.FindObjectsOfType<UIInput>().FirstOrDefault(i => i.name == name);
		if (input == null)
			return false;
		input.value = text;
		return true;
	}

	static bool HasMethod(MonoBehaviour b, string name)
	{
		for (Type t = b.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			if (t.GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly).Any(m => m.Name == name && m.GetParameters().Length == 0))
				return true;
		return false;
	}

	// The active object of that name, preferring one that takes clicks.
	static GameObject FindActive(string name)
	{
		List<GameObject> named = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.name == name).ToList();
		return named.FirstOrDefault(g => g.GetComponent<Collider>() != null || g.GetComponent<UIButton>() != null || g.GetComponent<UIButtonMessage>() != null || g.GetComponent<UIToggle>() != null || g.GetComponent<UIEventListener>() != null)
			?? named.FirstOrDefault();
	}

	// The screen as text: the scene, then each active panel with its labels' texts and its visible sprites' names.
	public static string Screen()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine("== screen: " + Application.loadedLevelName + " (t=" + Time.time.ToString("0.0", CultureInfo.InvariantCulture) + "s)");
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
			if (t.parent == null)
				Describe(t, sb, 0);
		if (EtceteraAndroid.openAlert != null)
			sb.AppendLine("alert: " + EtceteraAndroid.openAlert);
		return sb.ToString().TrimEnd();
	}

	static void Describe(Transform t, StringBuilder sb, int depth)
	{
		if (!t.gameObject.activeInHierarchy)
			return;
		UIPanel panel = t.GetComponent<UIPanel>();
		if (panel != null && panel.alpha <= 0.01f)
			return;
		if (panel != null)
		{
			sb.AppendLine(new string(' ', depth * 2) + "[" + t.name + "]");
			depth++;
		}
		string pad = new string(' ', depth * 2);
		UILabel label = t.GetComponent<UILabel>();
		if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
			sb.AppendLine(pad + "\"" + label.text.Replace("\n", " / ") + "\"");
		UISprite sprite = t.GetComponent<UISprite>();
		if (sprite != null && sprite.enabled && sprite.alpha > 0.01f && !string.IsNullOrEmpty(sprite.spriteName))
			sb.AppendLine(pad + "<" + sprite.spriteName + ">");
		UniWebView web = t.GetComponent<UniWebView>();
		if (web != null && web.visible)
			sb.AppendLine(pad + "web page: " + web.currentUrl);
		if (t.GetComponent<UIButton>() != null || t.GetComponent<UIButtonMessage>() != null || t.GetComponent<UIToggle>() != null)
			sb.AppendLine(pad + "(" + t.name + ")");
		foreach (Transform child in t)
			Describe(child, sb, depth);
	}
}
