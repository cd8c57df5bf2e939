// Stand-in for Unity's Application: the platform (Android), the data folders the host sets, scene loading through the host's table.
namespace UnityEngine
{
	public static class Application
	{
		/// <summary>
		/// Always Android here, whereas Unity reports the platform it actually runs on.
		/// </summary>
		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		public static bool isPlaying
		{
			get { return true; }
		}

		public static bool isEditor
		{
			get { return false; }
		}

		public static string persistentDataPath
		{
			get { return Host.PersistentDataPath; }
		}

		public static string temporaryCachePath
		{
			get { return Host.TemporaryCachePath; }
		}

		public static string dataPath
		{
			get { return Host.DataPath; }
		}

		public static NetworkReachability internetReachability
		{
			get { return Host.Reachability; }
		}

		public static SystemLanguage systemLanguage
		{
			get { return Host.Language; }
		}

		public static int targetFrameRate { get; set; } = -1;

		public static bool runInBackground { get; set; }

		public static string loadedLevelName { get; internal set; } = "";

		public static bool isLoadingLevel
		{
			get { return Engine.pendingLoad != null; }
		}

		/// <summary>
		/// Only logs and records the URL for the host; Unity opens it.
		/// </summary>
		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL " + url);
			Host.OpenedURLs.Add(url);
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Engine.SendToAll("OnApplicationQuit", null);
			Host.QuitRequested = true;
		}

		public static void LoadLevel(string name)
		{
			Engine.RequestLoad(name, false, null);
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			Engine.RequestLoad(name, false, op);
			return op;
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			Engine.RequestLoad(name, true, op);
			return op;
		}
	}
}
