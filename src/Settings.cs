using System.Collections.Generic;
using System.Linq;
using System.Xml;
using UnityEngine;

namespace PellaVex
{
	/// <summary>
	/// The user's preferences: loaded from the saved preferences at start, saved on each change, and applied to
	/// the language, the encyclopedia entries and the windows.
	/// </summary>
	public class Settings
	{
		public class WikipediaEntry
		{
			public string url;
			public string description;
		}

		/// <summary>One language's encyclopedia entries by body or spacecraft name; null for an unknown name.</summary>
		public class Wikipedia
		{
			Dictionary<string, WikipediaEntry> entries = new Dictionary<string, WikipediaEntry>();

			public Wikipedia(string language)
			{
				TextAsset xml = Resources.Load<TextAsset>("Wikipedia/" + language.ToUpper());
				if (xml == null) return;
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(xml.text);
				foreach (XmlElement entry in doc.DocumentElement.ChildNodes.OfType<XmlElement>())
				{
					entries[entry.GetAttribute("name")] = new WikipediaEntry { url = entry.GetAttribute("url"), description = entry.InnerText };
				}
			}

			public WikipediaEntry this[string name]
			{
				get
				{
					WikipediaEntry entry;
					return entries.TryGetValue(name, out entry) ? entry : null;
				}
			}
		}

		public static List<string> supportedLanguages = new List<string> { "EN", "DE" };
		public static Settings me = Load();

		public string language;
		public bool showInfo;
		public bool isLowRes;
		public bool showFPS;
		public bool showTags;
		public bool englishInfo;
		public Wikipedia wikipedia;

		static Settings Load()
		{
			Settings settings = new Settings();
			settings.language = PlayerPrefs.GetString("language", LanguageCode.EN.ToString());
			settings.showInfo = PlayerPrefs.GetInt("showInfo", 1) == 1;
			settings.isLowRes = PlayerPrefs.GetInt("isLowRes", 0) == 1;
			settings.showFPS = PlayerPrefs.GetInt("showFPS", 0) == 1;
			settings.showTags = PlayerPrefs.GetInt("showTags", 1) == 1;
			settings.englishInfo = PlayerPrefs.GetInt("englishInfo", 0) == 1;
			return settings;
		}

		public static void Save()
		{
			PlayerPrefs.SetString("language", me.language);
			PlayerPrefs.SetInt("showInfo", me.showInfo ? 1 : 0);
			PlayerPrefs.SetInt("isLowRes", me.isLowRes ? 1 : 0);
			PlayerPrefs.SetInt("showFPS", me.showFPS ? 1 : 0);
			PlayerPrefs.SetInt("showTags", me.showTags ? 1 : 0);
			PlayerPrefs.SetInt("englishInfo", me.englishInfo ? 1 : 0);
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Puts the settings in force, at start (isStartup) and after each change alike.
		/// </summary>
		public static void Apply(bool isStartup)
		{
			Language.SwitchLanguage(me.language);
			me.wikipedia = new Wikipedia(me.language);
			UIManager.SetLanguage();
			UIManager.SetLowRes(me.isLowRes);
			UIManager.ShowFPS(me.showFPS);
			mnuInfo.Apply();
		}
	}
}
