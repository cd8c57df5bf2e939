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

	static GameServer.Server server;

	// The server stand-in on loopback, started and stopped as the walks ask.
	public static void StartServer()
	{
		if (server == null)
			server = new GameServer.Server(GameServer.Server.DefaultWww, Port);
	}

	public static void StopServer()
	{
		if (server != null)
			server.Dispose();
		server = null;
	}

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

	// Runs one command (see Usage). False when the player should stop: quit, or the game quit itself.
	public static bool Execute(string command)
	{
		if (command.Length == 0)
			return true;
		bool go = Run(command);
		if (Host.QuitRequested)
			Console.WriteLine("the game quit");
		return go && !Host.QuitRequested;
	}

	const string Usage = "commands: show, tap NAME [#N], hold NAME SECONDS, touch X Y, drag X Y X2 Y2, type NAME TEXT, slide NAME VALUE, back, pause, resume, server stop|start, wait SECONDS, quit";

	static bool Run(string command)
	{
		string[] parts = command.Split(new char[] { ' ' }, 2);
		string arg = parts.Length > 1 ? parts[1].Trim() : "";
		switch (parts[0])
		{
		case "show":
			Console.WriteLine(Screen());
			return true;
		case "tap":
			int nth = 0;
			int mark = arg.LastIndexOf(" #");
			if (mark > 0 && int.TryParse(arg.Substring(mark + 2), out nth))
				arg = arg.Substring(0, mark);
			if (!Tap(arg, nth))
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
		case "drag":
			float[] p = Array.ConvertAll(arg.Split(' '), v => float.Parse(v, CultureInfo.InvariantCulture));
			Gesture.RaiseTouchDown(new Vector2(p[0], p[1]));
			Host.Run(0.1f);
			Gesture.RaiseDragging(new DragInfo(new Vector2(p[2], p[3])));
			// A frame under the finger where the drag ended, before the lift.
			Host.Step();
			Gesture.RaiseTouchUp(new Vector2(p[2], p[3]));
			Host.Run(0.5f);
			Console.WriteLine(Screen());
			return true;
		case "slide":
			int space = arg.LastIndexOf(' ');
			if (space < 0 || !Slide(arg.Substring(0, space), float.Parse(arg.Substring(space + 1), CultureInfo.InvariantCulture)))
				Console.WriteLine("no slider: " + arg);
			Host.Run(0.5f);
			Console.WriteLine(Screen());
			return true;
		case "pause":
		case "resume":
			Host.SendToAll("OnApplicationPause", parts[0] == "pause");
			Host.Run(0.5f);
			Console.WriteLine(Screen());
			return true;
		case "server":
			if (arg == "stop")
				StopServer();
			else
				StartServer();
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
			Console.WriteLine(Usage);
			return true;
		}
	}

	// A tap on the object so named on screen, as NGUI's camera delivers it: the topmost one, or the nth
	// (from 1) of them in screen order.
	public static bool Tap(string name, int nth = 0)
	{
		if (EtceteraAndroid.openAlert != null && EtceteraAndroid.tapAlertButton(name))
			return true;
		GameObject target = FindOnScreen(name, nth);
		if (target == null)
			return false;
		Collider hit = target.GetComponent<Collider>();
		if (hit != null && !hit.enabled)
			return false;
		UICamera.Notify(target, "OnPress", true);
		UICamera.Notify(target, "OnPress", false);
		UICamera.Notify(target, "OnClick", null);
		return true;
	}

	// A press on the active object so named, held for that long in game time, then let go.
	public static bool Hold(string name, float seconds)
	{
		GameObject target = FindOnScreen(name, 0);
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

	// A slider on screen moved to this value (0 to 1), then let go.
	public static bool Slide(string name, float value)
	{
		GameObject target = FindOnScreen(name, 0);
		UISlider slider = target != null ? target.GetComponent<UISlider>() : null;
		if (slider == null)
			return false;
		slider.value = value;
		if (slider.onDragFinished != null)
			slider.onDragFinished();
		return true;
	}

	// The objects of that name on screen, in screen order, those that take clicks first; the nth of them,
	// or the first one on the popup shown last.
	static GameObject FindOnScreen(string name, int nth)
	{
		List<GameObject> named = new List<GameObject>();
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
			if (t.parent == null)
				Collect(t, name, named);
		List<GameObject> clickable = named.Where(g => g.GetComponent<Collider>() != null || g.GetComponent<UIButton>() != null || g.GetComponent<UIButtonMessage>() != null || g.GetComponent<UIToggle>() != null || g.GetComponent<UIEventListener>() != null).ToList();
		if (clickable.Count > 0)
			named = clickable;
		if (nth > 0)
			return nth <= named.Count ? named[nth - 1] : null;
		return named.OrderByDescending(ShownOrder).FirstOrDefault();
	}

	static void Collect(Transform t, string name, List<GameObject> found)
	{
		UIPanel panel = t.GetComponent<UIPanel>();
		if (!t.gameObject.activeInHierarchy || (panel != null && panel.alpha <= 0.01f))
			return;
		if (t.name == name)
			found.Add(t.gameObject);
		foreach (Transform child in t)
			Collect(child, name, found);
	}

	// When the outermost panel holding the object was shown: a popup opened later lies on top.
	static int ShownOrder(GameObject go)
	{
		int order = 0;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			UIPanel panel = t.GetComponent<UIPanel>();
			if (panel != null)
				order = panel.shownOrder;
		}
		return order;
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
		UISlider slider = t.GetComponent<UISlider>();
		UIInput input = t.GetComponent<UIInput>();
		Collider hit = t.GetComponent<Collider>();
		if (slider != null)
			sb.AppendLine(pad + "(" + t.name + " " + slider.value.ToString("0.00", CultureInfo.InvariantCulture) + ")");
		else if (input != null)
			sb.AppendLine(pad + "(" + t.name + " \"" + input.value + "\")");
		else if (t.GetComponent<UIButton>() != null || t.GetComponent<UIButtonMessage>() != null || t.GetComponent<UIToggle>() != null || TakesClicks(t))
			sb.AppendLine(pad + "(" + t.name + (hit != null && !hit.enabled ? ", off" : "") + ")");
		foreach (Transform child in t)
			Describe(child, sb, depth);
	}

	// A collider whose object's scripts answer NGUI's click or press.
	static bool TakesClicks(Transform t)
	{
		if (t.GetComponent<Collider>() == null)
			return false;
		const System.Reflection.BindingFlags declared = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly;
		foreach (MonoBehaviour b in t.GetComponents<MonoBehaviour>())
			for (Type type = b.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
				if (type.GetMethod("OnClick", declared) != null || type.GetMethod("OnPress", declared) != null)
					return true;
		return false;
	}
}
