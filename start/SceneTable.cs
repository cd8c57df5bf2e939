// The host's scene and prefab table: per scene name and prefab path, the objects with their components
// and the inspector values the code needs. No scene files or art: what is drawn is a blank placeholder.
using System;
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
		Host.Scenes["splash"] = Splash;
	}

	static void Splash()
	{
		GameObject go = Host.Make("StartSceneController", typeof(StartSceneController));
		StartSceneController c = go.GetComponent<StartSceneController>();
		c.infoJsonURL = Url("info.json");
		c.titleScene = "title";
	}
}
