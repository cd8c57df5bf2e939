// Stand-in for Unity's Caching: the folder where WWW.LoadFromCacheOrDownload keeps downloads, one file per URL and version.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class Caching
	{
		public static bool ready
		{
			get { return true; }
		}

		public static bool IsVersionCached(string url, int version)
		{
			string path = PathFor(url, version);
			return path != null && File.Exists(path);
		}

		public static bool CleanCache()
		{
			string folder = Folder();
			if (folder != null && Directory.Exists(folder))
				Directory.Delete(folder, true);
			// Always true here, whereas Unity returns false when the cache can't be cleaned
			// because it is in use.
			return true;
		}

		static string Folder()
		{
			string root = string.IsNullOrEmpty(Host.TemporaryCachePath) ? Host.PersistentDataPath : Host.TemporaryCachePath;
			return string.IsNullOrEmpty(root) ? null : Path.Combine(root, "UnityCache");
		}

		internal static string PathFor(string url, int version)
		{
			string folder = Folder();
			if (folder == null || url == null)
				return null;
			byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(url + "\n" + version));
			return Path.Combine(folder, Convert.ToHexString(hash).ToLowerInvariant());
		}
	}
}
