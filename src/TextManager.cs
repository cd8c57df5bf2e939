using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Texts by key in the current language, from the table "TextTable" in Resources: a header line
/// "key, en, cn, hk" and one line per key, tab separated, "\n" standing for a line break. An empty
/// cell gives the English text; a key the table lacks gives the key itself.
/// </summary>
public class TextManager
{
	const string kTableName = "TextTable";

	static Dictionary<string, Dictionary<string, string>> table;

	// "en", "cn" or "hk", from the device locale (zh-CN, zh-HK/zh-TW, anything else).
	public static string Lang {
		get {
			string locale = Cyronex_Android.getLanguageLocale();
			if (locale == "zh-CN") return "cn";
			if (locale == "zh-HK" || locale == "zh-TW") return "hk";
			return "en";
		}
	}

	public static string GetText(string key)
	{
		if (key == null) return null;
		loadTable();

		Dictionary<string, string> texts;
		if (table == null || !table.TryGetValue(key, out texts)) return key;

		string text;
		if (texts.TryGetValue(Lang, out text) && text.Length > 0) return text;
		if (texts.TryGetValue("en", out text)) return text;
		return key;
	}

	static void loadTable()
	{
		if (table != null) return;

		TextAsset asset = Resources.Load(kTableName) as TextAsset;
		if (asset == null) {
			Debug.LogWarning("TextManager: no text table " + kTableName);
			return;
		}

		table = new Dictionary<string, Dictionary<string, string>>();
		string[] lines = asset.text.Split('\n');
		string[] langs = lines[0].TrimEnd('\r').Split('\t');
		for (int i = 1; i < lines.Length; i++) {
			string line = lines[i].TrimEnd('\r');
			if (line.Length == 0) continue;

			string[] cells = line.Split('\t');
			Dictionary<string, string> texts = new Dictionary<string, string>();
			for (int c = 1; c < cells.Length && c < langs.Length; c++) {
				texts[langs[c]] = cells[c].Replace("\\n", "\n");
			}
			table[cells[0]] = texts;
		}
	}
}
