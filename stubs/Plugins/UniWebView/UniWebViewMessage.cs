// Stand-in for UniWebView's UniWebViewMessage: a uniwebview://path?key=value&... url taken apart into scheme, path and arguments.
using System;
using System.Collections.Generic;

public class UniWebViewMessage
{
	public string rawMessage { get; private set; }
	public string scheme { get; private set; }
	public string path { get; private set; }
	public Dictionary<string, string> args { get; private set; }

	public UniWebViewMessage(string rawMessage)
	{
		this.rawMessage = rawMessage;
		args = new Dictionary<string, string>();
		string rest = rawMessage ?? string.Empty;
		int schemeEnd = rest.IndexOf("://", StringComparison.Ordinal);
		scheme = schemeEnd >= 0 ? rest.Substring(0, schemeEnd) : string.Empty;
		if (schemeEnd >= 0)
			rest = rest.Substring(schemeEnd + 3);
		int query = rest.IndexOf('?');
		path = Uri.UnescapeDataString(query >= 0 ? rest.Substring(0, query) : rest).TrimEnd('/');
		if (query < 0)
			return;
		foreach (string pair in rest.Substring(query + 1).Split('&'))
		{
			if (pair.Length == 0)
				continue;
			int eq = pair.IndexOf('=');
			string key = Uri.UnescapeDataString((eq >= 0 ? pair.Substring(0, eq) : pair).Replace('+', ' '));
			string value = eq >= 0 ? Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' ')) : string.Empty;
			args[key] = value;
		}
	}
}
