using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Texts of the current language, read from StreamingAssets/I18n/CODE.txt, one "id=text" a line.
/// Starts in the language that LanguageChanger saved, else in English.
/// </summary>
public static class I18n {
	public static Dictionary<string, string> Fields = new Dictionary<string, string>();
	public static Font font = new Font();
	public static UnityEvent languageChangedEvent = new UnityEvent();

	private static string language;

	static I18n() {
		string saved = SnakeConstants.getLanguage();
		load(saved == SnakeConstants.NONE ? "en" : saved);
	}

	public static string GetLanguage() {
		return language;
	}

	public static void changeLanguage(string lang) {
		load(lang);
		languageChangedEvent.Invoke();
	}

	private static void load(string lang) {
		var fields = new Dictionary<string, string>();
		foreach (string line in File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, "I18n", lang + ".txt"))) {
			int split = line.IndexOf('=');
			if (split > 0) {
				fields[line.Substring(0, split)] = line.Substring(split + 1);
			}
		}
		Fields = fields;
		language = lang;
	}
}
