// Stand-in for the localisation library: languages are the files Resources/Languages/<CODE>.txt, one
// "key=value" a line; a missing key answers "#!#key#!#".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public enum LanguageCode { EN, DE }

public static class Language
{
	static Dictionary<string, string> entries = new Dictionary<string, string>();

	static string Folder { get { return Path.Combine(UnityEngine.Resources.Folder, "Languages"); } }

	public static string[] languages
	{
		get { return Directory.GetFiles(Folder, "*.txt").Select(Path.GetFileNameWithoutExtension).OrderBy(c => c).ToArray(); }
	}

	public static void SwitchLanguage(string code)
	{
		string file = Path.Combine(Folder, code.ToUpper() + ".txt");
		entries = File.Exists(file) ? UnityEngine.PlayerPrefs.ReadPairs(file) : new Dictionary<string, string>();
	}

	public static bool Has(string key) { return entries.ContainsKey(key); }

	public static string Get(string key) { return entries.TryGetValue(key, out string v) ? v : "#!#" + key + "#!#"; }
}
