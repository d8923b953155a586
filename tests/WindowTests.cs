/*
 * Runs the program with typed clicks, keys and direct calls and checks its screen dumps: the mode
 * popup, the structure button, the moon list, message boxes, the options menu and missing
 * translations. All but the message-box test pass saved English settings, so no language picker
 * opens. Start.Window reads only the last screen, so several tests first cut the output at its
 * "mode:" lines.
 */
using System.Linq;
using Xunit;

public class WindowTests
{
	[Fact]
	public void ModePopupSwitchesModeMenuButtonsAndCloses()
	{
		string output = Start.Run("wait 2; click btnMode; screen; click btnMisc; screen", Start.Installed());
		// Only the text ahead of the first Planets mode line is searched, which keeps the second
		// screen, in Misc mode, out of this check.
		Assert.Contains("  mnuMode", output.Substring(0, output.IndexOf("mode: Planets")));
		string[] main = Start.Window(output, "mnuMain");
		Assert.DoesNotContain("  mnuMode", main);
		Assert.Contains("    lblMisc: Misc", main);
		Assert.Contains("mode: Misc", output);
		Assert.Equal(new[] { "thebelt", "eris", "ceres", "vesta", "pluto" }, Start.Targets(output));
	}

	[Fact]
	public void StructureButtonOnlyForLongComposition()
	{
		string output = Start.Run("wait 2; click btnMode; click btnMisc; click ceres; screen; click btnMode; click btnPlanets; click mars; screen", Start.Installed());
		// Piece 0 is the text up to the first mode line and piece 1 the text between the first and
		// second, taken after ceres and after mars were clicked.
		string[] screens = output.Split("mode: ");
		Assert.DoesNotContain("  btnStructure", Start.Window(screens[0], "mnuMain"));
		Assert.Contains("  btnStructure", Start.Window(screens[1], "mnuMain"));
	}

	[Fact]
	public void TargetsMenuShowsMoonsOfSelectedPlanetThenToggles()
	{
		string output = Start.Run("wait 2; click jupiter; screen; click io; screen; click jupiter; click jupiter; screen", Start.Installed());
		string[] screens = output.Split("mode: ");
		Assert.Equal(new[] { "sol", "jupiter", "io", "europa" }, Start.Targets(screens[0]));
		// screens[2] is the text between the second and third mode lines, so it holds the tail of
		// the second screen, after io was clicked, and the head of the third.
		Assert.Contains("selected: io", screens[2]);
		Assert.Equal(new[] { "sol", "jupiter", "io", "europa" }, Start.Targets(screens[1]));
		Assert.Equal(9, Start.Targets(screens[2]).Length);
	}

	[Fact]
	public void MessageBoxesShowButtonsCallBackAndRestoreBlocker()
	{
		string output = Start.Run("wait 2; call mnuMsg.YesNoCancel Title Text Y N C; call mnuMsg.Info Other Box OK; screen; click btnYNCNo; "
			+ "call mnuMsg.Confirm Sure? Really Yes No; key escape; click btnNo; call mnuMsg.Busy Wait Working; click mars; screen");
		// Cut at the first mode line: this box still shows the YesNoCancel labels and buttons even
		// though Info was called after it.
		string[] box = Start.Window(output.Substring(0, output.IndexOf("mode:")), "mnuMsg");
		Assert.Equal(new[] { "mnuMsg", "  lblTitle: Title", "  lblText: Text", "  btnYNCYes", "    lblYes: Y", "  btnYNCNo", "    lblNo: N", "  btnYNCCancel", "    lblCancel: C" }, box);
		Assert.Contains("callback: onNoClicked", output);
		Assert.DoesNotContain("callback: onYesClicked", output);
		// Escape leaves the confirmation, which has no close button, open until No is clicked; the busy box then shows no buttons, with the blocker under it and above the picker.
		string last = output.Substring(output.LastIndexOf("callback"));
		Assert.Equal(new[] { "mnuMsg", "  lblTitle: Wait", "  lblText: Working" }, Start.Window(last, "mnuMsg"));
		Assert.True(last.IndexOf("pnlBlocker") < last.IndexOf("mnuLanguage"));
		// The mars click made while the busy box is open leaves earth selected.
		Assert.Contains("selected: earth", last);
	}

	[Fact]
	public void OptionsMenuOpensPreferencesAndClosesOnChoiceOrTouchOutside()
	{
		string output = Start.Run("wait 2; click btnOptions; screen; click btnSpeed; screen; click btnOptions; click about; screen; click btnOptions; click prefs; screen", Start.Installed());
		string[] screens = output.Split("mode: ");
		// Items are the window's two-space lines; deeper lines and the window's own line are
		// dropped.
		Assert.Equal(new[] { "prefs", "infobox", "orbits", "about", "quit" }, Start.Window(screens[0], "mnuOptions").Where(l => !l.StartsWith("   ")).Skip(1).Select(l => l.Trim()));
		Assert.Empty(Start.Window(screens[1], "mnuOptions"));
		Assert.Empty(Start.Window(screens[2], "mnuOptions"));
		Assert.Empty(Start.Window(screens[3], "mnuOptions"));
		Assert.NotEmpty(Start.Window(screens[3], "mnuSettings"));
	}

	[Fact]
	public void TranslationMarksMissingKeys()
	{
		string output = Start.Run("wait 2; call UIManager.Translate nosuchkey; call UIManager.Translate close", Start.Installed());
		Assert.Contains("=> * nosuchkey *", output);
		Assert.Contains("=> Close", output);
		Assert.Contains("warning: Missing translations: nosuchkey", output);
	}
}
