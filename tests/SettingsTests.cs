using System.Collections.Generic;
using System.IO;
using Xunit;

public class SettingsTests
{
	[Fact]
	public void SettingsPersistToTheNextStart()
	{
		// A random name in the temp folder: the file does not exist yet, so the first run counts
		// as a new install.
		string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		var environment = new Dictionary<string, string> { { "PLAYERPREFS_FILE", file } };
		string first = Start.Run("wait 2; click DE; click btnOptions; click prefs; click btnShowFPS; click btnClose; screen", environment);
		Assert.True(File.Exists(file));
		string second = Start.Run("wait 2; screen", environment);
		Assert.Empty(Start.Window(second, "mnuLanguage"));
		Assert.Contains("txtFPS: 30 FPS", second);
		Assert.Contains("  earth: Erde", Start.Window(second, "mnuInfo"));
		Assert.Contains("labels: Sonne", second);
	}

	[Fact]
	public void LanguagePickerAppliesLanguageWithLicenceAndWikipediaLinks()
	{
		// With no environment at all, German must still reach both the targets window and the info
		// window.
		string output = Start.Run("wait 2; click DE; screen; click txtText; click btnWikipedia");
		Assert.Empty(Start.Window(output, "mnuLanguage"));
		Assert.Contains("    sol: Sonne", Start.Window(output, "mnuTargets"));
		string[] info = Start.Window(output, "mnuInfo");
		Assert.Contains("  earth: Erde", info);
		Assert.Contains("    lblWikipedia: Wikipedia", info);
		Assert.Contains(info, l => l.StartsWith("  txtText: Die Erde") && l.EndsWith("Text aus Wikipedia, CC BY-SA"));
		// Clicking txtText follows its first link, the licence, before btnWikipedia opens the
		// German article on Earth.
		Assert.Contains("url: https://creativecommons.org/licenses/by-sa/3.0/\nurl: https://de.wikipedia.org/wiki/Erde", output);
	}

	[Fact]
	public void PreferencesToggleFpsLabelsLowResEnglishInfoAndLanguage()
	{
		var installed = Start.Installed();
		// Toggles FPS, tags and low resolution, changes the language from inside the settings,
		// then turns on English info.
		string output = Start.Run("wait 2; click btnOptions; click prefs; click btnShowFPS; click btnShowTags; click btnLowRes; click btnLanguage; click DE; click btnEnglishInfo; screen", installed);
		string[] settings = Start.Window(output, "mnuSettings");
		Assert.Empty(Start.Window(output, "mnuLanguage"));
		Assert.True(output.IndexOf("mnuSettings") < output.IndexOf("pnlBlocker"));
		foreach (string check in new[] { "chkShowFPS", "chkLowRes", "chkEnglishInfo" }) Assert.Contains("    " + check, settings);
		// Each toggle flips its check mark: FPS, low res and English info gain one, while tags
		// loses its mark.
		Assert.DoesNotContain("    chkShowTags", settings);
		Assert.Contains("    lblShowFPS: FPS anzeigen", settings);
		Assert.Contains("txtFPS: 30 FPS", output);
		Assert.Contains("labels: mercury (icon)", output);
		Assert.DoesNotContain("    icon", Start.Window(output, "mnuTargets"));
		// With English info, the Earth text stays English even though the settings labels are
		// German.
		Assert.Contains(Start.Window(output, "mnuInfo"), l => l.StartsWith("  txtText: Earth is"));
		// Preferences are saved as key=value lines, with the flag stored as 1.
		Assert.Contains("showFPS=1", File.ReadAllText(installed["PLAYERPREFS_FILE"]));
	}
}
