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
		entries = new Dictionary<string, string>();
		string file = Path.Combine(Folder, code.ToUpper() + ".txt");
		if (!File.Exists(file)) return;
		foreach (string line in File.ReadAllLines(file))
		{
			int i = line.IndexOf('=');
			if (i > 0) entries[line.Substring(0, i)] = line.Substring(i + 1);
		}
	}

	public static bool Has(string key) { return entries.ContainsKey(key); }

	public static string Get(string key) { return entries.TryGetValue(key, out string v) ? v : "#!#" + key + "#!#"; }
}
