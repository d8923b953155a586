using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

/// <summary>Runs the start in its own process with typed commands and returns what it printed.</summary>
public static class Start
{
	public static string Run(string commands, Dictionary<string, string> environment = null)
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(System.AppContext.BaseDirectory, "Example.dll"))
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
		};
		info.Environment.Remove("PLAYERPREFS_FILE");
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
}
