	/// <summary>
	/// Records one bundle's last build results; -1 marks unset numeric values.
	/// </summary>
	public class BundleBuildState
	{
		public string bundleName = string.Empty;
		public int version = -1;
		public long size = -1;
		public long changeTime = -1;
		public uint crc;
		public string[] lastBuildDependencies = null;
	}
