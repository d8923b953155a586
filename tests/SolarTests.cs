/*
 * Runs the program through Start.Run and checks the solar system on screen: every body loaded with
 * its label and info, planets moving on their orbits at the chosen speed, navigation between modes
 * and bodies, the tool buttons, the spacecraft list and free flight. Position and Date use regular
 * expressions to pull the selected body's coordinates and the simulated date out of a screen dump.
 * They parse in the invariant culture, so the test machine's number format cannot change the
 * result.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class SolarTests
{
	/// <summary>
	/// Fails with the whole screen as the message when the named body is not the selected one.
	/// </summary>
	static float[] Position(string screen, string name)
	{
		Match m = Regex.Match(screen, "selected: " + name + " at \\(([-0-9.]+), ([-0-9.]+), ([-0-9.]+)\\)");
		Assert.True(m.Success, screen);
		return new[] { 1, 2, 3 }.Select(i => float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture)).ToArray();
	}

	static DateTime Date(string screen)
	{
		// Takes the two space-separated tokens after date:, the date and its time.
		return DateTime.Parse(Regex.Match(screen, "date: (\\S+ \\S+)").Groups[1].Value, CultureInfo.InvariantCulture);
	}

	[Fact]
	public void LoadingGivesEveryBodyItsDataAndLabel()
	{
		string output = Start.Run("wait 2; screen", Start.Installed());
		// Labels start with the sun, and far bodies carry an icon marker. Earth is selected at
		// start, with its info in English.
		Assert.Contains("labels: Sun, Mercury (icon), ", output);
		Assert.Contains("Eris (icon)", output);
		Assert.Contains("selected: earth", output);
		Assert.Contains(Start.Window(output, "mnuInfo"), l => l.StartsWith("  txtText: Earth is"));
	}

	[Fact]
	public void SimulationMovesPlanetsOnTheirOrbitsAtTheChosenSpeed()
	{
		// Only the second screen shows the speed window, so splitting on its heading line puts the
		// first screen in screens[0] and the second in screens[1].
		string output = Start.Run("wait 2; click mars; wait 2; screen; click btnSpeed; click btnWeek; wait 2; screen", Start.Installed());
		string[] screens = output.Split("mnuSpeed\n");
		float[] before = Position(screens[0], "mars"), after = Position(screens[1], "mars");
		// Mars must stay 80 to 100 units from the origin on both screens, while its x and z
		// together move by more than 1.
		Assert.InRange(Math.Sqrt(before.Sum(v => v * v)), 80, 100);
		Assert.InRange(Math.Sqrt(after.Sum(v => v * v)), 80, 100);
		Assert.True(Math.Abs(before[0] - after[0]) + Math.Abs(before[2] - after[2]) > 1);
		// The simulated date must advance 16 to 20 days between the two screens.
		Assert.InRange((Date(screens[1]) - Date(screens[0])).TotalDays, 16, 20);
		// Far bodies show labels and icons, the selected one its detail.
		Assert.Contains("Mercury (icon)", screens[1]);
		// Mars, the selected body, must not appear in the second screen's labels.
		Assert.DoesNotContain("Mars", screens[1].Substring(screens[1].IndexOf("labels:")));
	}

	[Fact]
	public void NavigationSelectsBodyAndFollowsItsMode()
	{
		// Tapping saturn from misc mode switches to planets mode. The final call for an unknown
		// body prints its false result.
		string output = Start.Run("wait 2; click btnMode; click btnMisc; tap saturn; screen; call SolarManager.NavigateToBody nowhere", Start.Installed());
		Assert.Contains("mode: Planets", output);
		Assert.Contains("selected: saturn", output);
		Assert.Contains("  saturn: Saturn", Start.Window(output, "mnuInfo"));
		Assert.Contains("saturn", Start.Targets(output));
		Assert.Contains("=> False", output);
	}

	[Fact]
	public void ToolButtonsShowAllSpeedStructureAndInfo()
	{
		var installed = Start.Installed();
		// The first screen follows show-all and the day speed, the second the structure button,
		// and the third two info clicks and a one-second wait.
		string output = Start.Run("wait 2; click btnShowAll; click btnSpeed; click btnDay; screen; click btnStructure; screen; click btnInfo; click btnInfo; wait 1; screen", installed);
		string[] screens = output.Split("labels:");
		Assert.Contains("  txtSpeed: 1 day/s", Start.Window(screens[0], "mnuSpeed"));
		Assert.Contains("selected: sol", screens[0]);
		Assert.Contains("speed: Day", screens[0]);
		// Structure shows the composition text and drops the speed back to realtime.
		Assert.Contains(Start.Window(screens[1], "mnuInfo"), l => l.StartsWith("  txtText: Composition"));
		Assert.Contains("speed: Realtime", screens[1]);
		Assert.Empty(Start.Window(screens[2], "mnuInfo"));
		// The closed info window is saved as showInfo=0 in the preferences file.
		Assert.Contains("showInfo=0", System.IO.File.ReadAllText(installed["PLAYERPREFS_FILE"]));
	}

	[Fact]
	public void SpacecraftModeListsLockedCraftAndShowsLocalisedText()
	{
		// German comes from the installed pair language=DE, and the free version lists only
		// hubble.
		string output = Start.Run("wait 2; click btnSpeed; click btnMode; click btnSpacecraft; click hubble; wait 1; screen", Start.Installed("language=DE"));
		Assert.Equal(new[] { "hubble" }, Start.Targets(output));
		// In spacecraft mode the main toolbar keeps only the mode and info buttons, and the speed
		// window opened earlier is closed.
		Assert.Equal(new[] { "mnuMain", "  btnMode", "    lblSpacecraft: Raumfahrzeuge", "    icon", "  btnInfo", "    icon" }, Start.Window(output, "mnuMain"));
		Assert.Empty(Start.Window(output, "mnuSpeed"));
		Assert.Contains("selected: hubble", output);
		string[] info = Start.Window(output, "mnuInfo");
		Assert.Contains(info, l => l.EndsWith(": Hubble"));
		Assert.Contains(info, l => l.StartsWith("  txtText: ") && l.EndsWith("Text aus Wikipedia, CC BY-SA"));
	}

	[Fact]
	public void FreeFlightHidesToolbarsAndReturnsToEarth()
	{
		// Free flight is left twice, once with btnExit and once with escape, each followed by a
		// one-second wait and a screen.
		string output = Start.Run("wait 2; click saturn; click btnMode; click btnFreeFlight; screen; click btnExit; wait 1; screen; "
			+ "click btnMode; click btnFreeFlight; key escape; wait 1; screen", Start.Installed());
		string[] screens = output.Split("labels:");
		// In flight only the spaceship control with its exit button remains: no toolbars, info or
		// targets.
		Assert.Equal(new[] { "mnuSpaceshipControl", "  btnExit", "    lblExit: Exit flight" }, Start.Window(screens[0], "mnuSpaceshipControl"));
		Assert.Empty(Start.Window(screens[0], "mnuMain"));
		Assert.Empty(Start.Window(screens[0], "mnuInfo"));
		Assert.Empty(Start.Window(screens[0], "mnuTargets"));
		Assert.Contains("mode: FreeFlight", screens[0]);
		Assert.Matches("Iapetus(,|$)", screens[1].Split('\n')[0]);	// a far moon of the near planet: its label, no icon
		// Both ways back restore the toolbars and planets mode and select earth, not saturn, the
		// body chosen before the flight.
		foreach (string back in new[] { screens[1], screens[2] })
		{
			Assert.Empty(Start.Window(back, "mnuSpaceshipControl"));
			Assert.NotEmpty(Start.Window(back, "mnuMain"));
			Assert.NotEmpty(Start.Window(back, "mnuControl"));
			Assert.NotEmpty(Start.Window(back, "mnuInfo"));
			Assert.Contains("mode: Planets", back);
			Assert.Contains("selected: earth", back);
		}
	}
}
