// Stand-in for FullSerializer's fsData: one JSON value (null, bool, integer, double, string, list or object).
using System.Collections.Generic;

namespace FullSerializer
{
	public sealed class fsData
	{
		// null, bool, long, double, string, List<fsData> or Dictionary<string, fsData>.
		internal readonly object value;

		internal fsData(object value)
		{
			this.value = value;
		}

		internal bool IsNull { get { return value == null; } }
		internal List<fsData> List { get { return value as List<fsData>; } }
		internal Dictionary<string, fsData> Dictionary { get { return value as Dictionary<string, fsData>; } }
	}
}
