using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

/// <summary>Runs the start in its own process with typed commands ("; " between them) and returns its output.</summary>
public static class Start
{
	public static string Run(string commands, Dictionary<string, string> environment = null)
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(System.AppContext.BaseDirectory, "Example.dll"))
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
		};
		foreach (string variable in new[] { "PLAYERPREFS_FILE", "NATIVEAPI_FEED", "NATIVEAPI_MOREAPPS", "NATIVEAPI_TARGET" }) info.Environment.Remove(variable);
		if (environment != null) foreach (KeyValuePair<string, string> pair in environment) info.Environment[pair.Key] = pair.Value;
		using (Process process = Process.Start(info))
		{
			process.StandardInput.Write(commands.Replace("; ", "\n") + "\n");
			process.StandardInput.Close();
			string output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			return output;
		}
	}

	/// <summary>A start that was used before: its saved settings, in English, so no language picker opens.</summary>
	public static Dictionary<string, string> Installed(string settings = "language=EN")
	{
		string file = Path.GetTempFileName();
		File.WriteAllText(file, settings);
		return new Dictionary<string, string> { { "PLAYERPREFS_FILE", file } };
	}

	/// <summary>The lines of the last screen's window of that name, the window's own line first.</summary>
	public static string[] Window(string output, string name)
	{
		string[] lines = output.Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
		int start = System.Array.LastIndexOf(lines, name);
		if (start < 0) return new string[0];
		return lines.Skip(start).Take(1).Concat(lines.Skip(start + 1).TakeWhile(l => l.StartsWith(" "))).ToArray();
	}

	/// <summary>The names of the items of the last screen's targets menu.</summary>
	public static string[] Targets(string output)
	{
		return Window(output, "mnuTargets").Where(l => l.StartsWith("  ") && !l.StartsWith("   ")).Select(l => l.Trim()).ToArray();
	}
}
