// Stand-in for Unity's AssetBundle: a zip whose entries are its assets by name (text and binary files as TextAsset, .png/.jpg as Texture2D, NAME.prefab as the host's prefab NAME).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		class Entry
		{
			public string path;
			public byte[] data;
			public Object asset;
		}

		List<Entry> entries = new List<Entry>();

		AssetBundle()
		{
		}

		// Null (with an error logged) when the data is no zip, as Unity gives null for data that is no bundle.
		internal static AssetBundle FromBytes(string source, byte[] data)
		{
			var bundle = new AssetBundle();
			bundle.name = source;
			try
			{
				using (var zip = new ZipArchive(new MemoryStream(data ?? new byte[0]), ZipArchiveMode.Read))
				{
					foreach (ZipArchiveEntry e in zip.Entries)
					{
						if (e.FullName.EndsWith("/"))
							continue;
						using (Stream s = e.Open())
						using (var copy = new MemoryStream())
						{
							s.CopyTo(copy);
							bundle.entries.Add(new Entry { path = e.FullName, data = copy.ToArray() });
						}
					}
				}
			}
			catch (InvalidDataException)
			{
				Debug.LogError("The AssetBundle '" + source + "' can't be loaded because it is not a valid AssetBundle.");
				return null;
			}
			return bundle;
		}

		public Object mainAsset
		{
			get
			{
				foreach (Entry e in entries)
					if (Matches(e, "main"))
						return AssetOf(e);
				return entries.Count > 0 ? AssetOf(entries[0]) : null;
			}
		}

		public Object Load(string name)
		{
			return Load(name, typeof(Object));
		}

		public Object Load(string name, Type type)
		{
			foreach (Entry e in entries)
			{
				if (!Matches(e, name))
					continue;
				Object asset = OfType(AssetOf(e), type);
				if (asset != null)
					return asset;
			}
			return null;
		}

		public Object[] LoadAll()
		{
			var all = new List<Object>();
			foreach (Entry e in entries)
			{
				Object asset = AssetOf(e);
				if (asset != null)
					all.Add(asset);
			}
			return all.ToArray();
		}

		// Loaded assets stay usable either way: nothing here holds their memory.
		public void Unload(bool unloadAllLoadedObjects)
		{
			entries.Clear();
		}

		static bool Matches(Entry e, string name)
		{
			if (name == null)
				return false;
			string file = Path.GetFileName(e.path);
			return string.Equals(e.path, name, StringComparison.OrdinalIgnoreCase)
				|| string.Equals(file, name, StringComparison.OrdinalIgnoreCase)
				|| string.Equals(Path.GetFileNameWithoutExtension(file), name, StringComparison.OrdinalIgnoreCase)
				|| string.Equals(Path.ChangeExtension(e.path, null), name, StringComparison.OrdinalIgnoreCase);
		}

		Object AssetOf(Entry e)
		{
			if (e.asset == null)
				e.asset = Resources.AssetFromFile(e.path, e.data);
			return e.asset;
		}

		internal static Object OfType(Object asset, Type type)
		{
			if (asset == null || type == null || type.IsInstanceOfType(asset))
				return asset;
			var go = asset as GameObject;
			if (go != null && typeof(Component).IsAssignableFrom(type))
				return go.GetComponent(type);
			return null;
		}
	}
}
