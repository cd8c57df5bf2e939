// Stand-in for Unity's Resources: a prefab from the host's prefab table, else a file under the host's Resources folder (text and binary files as TextAsset, .png/.jpg as Texture2D).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string[] textExtensions = { ".txt", ".json", ".bytes", ".xml" };
		static readonly string[] imageExtensions = { ".png", ".jpg" };

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null)
				return null;
			Object prefab = AssetBundle.OfType(Host.LoadPrefab(path), systemTypeInstance);
			if (prefab != null)
				return prefab;
			if (string.IsNullOrEmpty(Host.ResourcesFolder))
				return null;
			foreach (string ext in textExtensions)
			{
				Object asset = AssetBundle.OfType(FromFolder(path + ext), systemTypeInstance);
				if (asset != null)
					return asset;
			}
			foreach (string ext in imageExtensions)
			{
				Object asset = AssetBundle.OfType(FromFolder(path + ext), systemTypeInstance);
				if (asset != null)
					return asset;
			}
			return null;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation { done = true };
		}

		static Object FromFolder(string relative)
		{
			string file = Path.Combine(Host.ResourcesFolder, relative);
			return File.Exists(file) ? AssetFromFile(relative, File.ReadAllBytes(file)) : null;
		}

		// The asset a file stands for, named after the file without its extension.
		internal static Object AssetFromFile(string path, byte[] data)
		{
			string ext = Path.GetExtension(path).ToLowerInvariant();
			string assetName = Path.GetFileNameWithoutExtension(path);
			if (ext == ".prefab")
				return Host.LoadPrefab(Path.ChangeExtension(path, null));
			if (Array.IndexOf(imageExtensions, ext) >= 0 || ext == ".jpeg")
			{
				var tex = new Texture2D(2, 2);
				tex.LoadImage(data);
				tex.name = assetName;
				return tex;
			}
			return new TextAsset(assetName, data);
		}
	}
}
