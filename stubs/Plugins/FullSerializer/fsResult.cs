// Stand-in for FullSerializer's fsResult: success or failure of a step, with its warnings.
using System;
using System.Collections.Generic;

namespace FullSerializer
{
	public struct fsResult
	{
		bool failed;
		List<string> messages;

		internal static fsResult Success
		{
			get { return new fsResult(); }
		}

		internal static fsResult Fail(string message)
		{
			fsResult result = new fsResult();
			result.failed = true;
			result.messages = new List<string> { message };
			return result;
		}

		internal bool HasWarnings
		{
			get { return !failed && messages != null && messages.Count > 0; }
		}

		internal void AddWarning(string message)
		{
			if (messages == null)
				messages = new List<string>();
			messages.Add(message);
		}

		public fsResult AssertSuccess()
		{
			if (failed)
				throw new Exception(Text);
			return this;
		}

		public fsResult AssertSuccessWithoutWarnings()
		{
			if (failed || HasWarnings)
				throw new Exception(Text);
			return this;
		}

		string Text
		{
			get { return messages == null ? "" : string.Join(Environment.NewLine, messages); }
		}
	}
}
