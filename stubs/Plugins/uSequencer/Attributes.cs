// Stand-in for uSequencer's event attributes: the menu path, the display name and the hidden duration of an event type.
using System;

namespace WellFired
{
	[AttributeUsage(AttributeTargets.Class)]
	public class USequencerEventAttribute : Attribute
	{
		public readonly string EventPath;

		public USequencerEventAttribute(string eventPath)
		{
			EventPath = eventPath;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class USequencerFriendlyNameAttribute : Attribute
	{
		public readonly string FriendlyName;

		public USequencerFriendlyNameAttribute(string friendlyName)
		{
			FriendlyName = friendlyName;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class USequencerEventHideDurationAttribute : Attribute
	{
	}
}
