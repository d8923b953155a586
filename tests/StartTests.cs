/*
 * Starts the program with no saved settings file, as a first run, and checks the screen after
 * three waits: no splash, Planets mode, the main menu's show-all button, nine targets, Earth's
 * info text and a language picker listing Deutsch and English.
 */
using System.Linq;
using Xunit;

public class StartTests
{
	[Fact]
	public void NewInstallShowsToolbarTargetsInfoAndLanguagePicker()
	{
		string output = Start.Run("wait 3; screen");
		Assert.Empty(Start.Window(output, "Splash"));
		Assert.Contains("mode: Planets", output);
		Assert.Contains("  btnShowAll", Start.Window(output, "mnuMain"));
		Assert.Equal(new[] { "sol", "mercury", "venus", "earth", "mars", "jupiter", "saturn", "uranus", "neptune" }, Start.Targets(output));
		Assert.Contains("  earth: Earth", Start.Window(output, "mnuInfo"));
		Assert.Contains(Start.Window(output, "mnuInfo"), l => l.StartsWith("  txtText: Earth is"));
		string[] picker = Start.Window(output, "mnuLanguage");
		Assert.Contains("      lblSpoken: Deutsch", picker);
		Assert.Contains("      lblSpoken: English", picker);
		Assert.DoesNotContain("Exception", output);
	}
}
