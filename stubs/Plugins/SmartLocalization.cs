// Stand-in for the SmartLocalization plugin: LanguageManager reads one JSON file per language
// (Resources/Languages/<code>.json, shipped with the game) and tells its listeners when the
// language changes.
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;

namespace SmartLocalization
{
	public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

	public class LanguageManager
	{
		static LanguageManager instance;
		Dictionary<string, string> texts = new Dictionary<string, string>();

		public event ChangeLanguageEventHandler OnChangeLanguage;

		public static LanguageManager Instance
		{
			get
			{
				if (instance == null) instance = new LanguageManager();
				return instance;
			}
		}

		public static bool HasInstance { get { return instance != null; } }

		// A code with no language file changes nothing.
		public void ChangeLanguage(string languageCode)
		{
			string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Languages", languageCode + ".json");
			if (languageCode == string.Empty || !File.Exists(path)) return;
			JsonData data = JsonMapper.ToObject(File.ReadAllText(path));
			texts = new Dictionary<string, string>();
			foreach (string key in data.Keys) texts[key] = (string)data[key];
			if (OnChangeLanguage != null) OnChangeLanguage(this);
		}

		public string GetTextValue(string key)
		{
			string text;
			return texts.TryGetValue(key, out text) ? text : null;
		}
	}
}
