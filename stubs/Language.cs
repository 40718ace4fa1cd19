// Stands in for the "Language" localization plug-in (M2H): string tables read from Resources/Languages/<code>.txt.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LanguageCode { EN, ZH }

public static class Language {
	const string prefKey = "language";
	static readonly Dictionary<LanguageCode, Dictionary<string, string>> tables = new Dictionary<LanguageCode, Dictionary<string, string>>();

	public static LanguageCode CurrentLanguage () {
		LanguageCode code;
		if (PlayerPrefs.HasKey(prefKey) && Enum.TryParse(PlayerPrefs.GetString(prefKey), out code))
			return code;
		return LanguageCode.EN;
	}

	public static void SwitchLanguage (LanguageCode code) {
		PlayerPrefs.SetString(prefKey, code.ToString());
		PlayerPrefs.Save();
		foreach (GameObject go in GameObject.FindObjectsOfType<GameObject>())
			if (go != null && go.activeInHierarchy)
				go.SendMessage("ChangedLanguage", code, SendMessageOptions.DontRequireReceiver);
	}

	// A table line is "Sheet.Key=Value"; "\n" in a value is a line break. A missing key comes back as itself.
	public static string Get (string key, string sheet) {
		LanguageCode code = CurrentLanguage();
		Dictionary<string, string> table;
		if (!tables.TryGetValue(code, out table)) {
			table = new Dictionary<string, string>();
			TextAsset asset = Resources.Load("Languages/" + code) as TextAsset;
			if (asset != null) {
				foreach (string line in asset.text.Split('\n')) {
					int eq = line.IndexOf('=');
					if (eq > 0 && !line.StartsWith("#"))
						table[line.Substring(0, eq)] = line.Substring(eq + 1).TrimEnd('\r').Replace("\\n", "\n");
				}
			}
			tables[code] = table;
		}
		string value;
		return table.TryGetValue(sheet + "." + key, out value) ? value : key;
	}
}
