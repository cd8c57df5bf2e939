	/// <summary>
	/// Holds bundle build and download settings as public fields, with defaults such as compression
	/// and caching enabled.
	/// </summary>
	public class BMConfiger
	{
		public bool deterministicBundle = false;
		public bool useCRC = false;
		public int bmVersion = 0;
		public bool compress = true;
		public string bundleSuffix = "assetBundle";
		public string buildOutputPath = string.Empty;
		public bool useCache = true;
		public int downloadThreadsCount = 1;
		public int downloadRetryTime = 2;
	}
