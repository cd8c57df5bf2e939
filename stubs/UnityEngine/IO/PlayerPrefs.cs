// Stand-in for Unity's PlayerPrefs: ints and strings by key, written through to playerprefs.json in the persistent data folder.
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string FileName = "playerprefs.json";

		static readonly JsonSerializerOptions fileFormat = new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string loadedFolder;
		static bool loaded;

		public static int GetInt(string key, int defaultValue = 0)
		{
			Reload();
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Reload();
			values[key] = value;
			Write();
		}

		public static string GetString(string key, string defaultValue = "")
		{
			Reload();
			object v;
			return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Reload();
			values[key] = value ?? string.Empty;
			Write();
		}

		public static bool HasKey(string key)
		{
			Reload();
			return values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			Reload();
			if (values.Remove(key))
				Write();
		}

		public static void DeleteAll()
		{
			Reload();
			values.Clear();
			Write();
		}

		public static void Save()
		{
			Reload();
			Write();
		}

		static string FilePath(string folder)
		{
			return string.IsNullOrEmpty(folder) ? null : Path.Combine(folder, FileName);
		}

		// Reads the file again whenever the persistent data folder has changed since the last read.
		static void Reload()
		{
			string folder = Host.PersistentDataPath;
			if (loaded && folder == loadedFolder)
				return;
			loaded = true;
			loadedFolder = folder;
			values = new Dictionary<string, object>();
			string path = FilePath(folder);
			if (path == null || !File.Exists(path))
				return;
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
			{
				foreach (JsonProperty p in doc.RootElement.EnumerateObject())
				{
					int i;
					if (p.Value.ValueKind == JsonValueKind.Number && p.Value.TryGetInt32(out i))
						values[p.Name] = i;
					else if (p.Value.ValueKind == JsonValueKind.String)
						values[p.Name] = p.Value.GetString();
				}
			}
		}

		/// <summary>
		/// Writes the file on every change in this stub, whereas Unity keeps changes in memory
		/// until Save or a normal quit.
		/// </summary>
		static void Write()
		{
			string path = FilePath(loadedFolder);
			if (path == null)
				return;
			Directory.CreateDirectory(loadedFolder);
			File.WriteAllText(path, JsonSerializer.Serialize(values, fileFormat));
		}
	}
}
