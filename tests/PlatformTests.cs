using System.Collections.Generic;
using System.IO;
using Xunit;

public class PlatformTests
{
	/// <summary>
	/// The default target is GooglePlay. With Squaggle, the tests below expect no feed window and
	/// no quit dialog.
	/// </summary>
	static Dictionary<string, string> Server(string target = "GooglePlay")
	{
		Dictionary<string, string> environment = Start.Installed();
		environment["NATIVEAPI_FEED"] = Path.Combine(System.AppContext.BaseDirectory, "data", "feed.xml");
		environment["NATIVEAPI_MOREAPPS"] = Path.Combine(System.AppContext.BaseDirectory, "data", "moreapps.xml");
		environment["NATIVEAPI_TARGET"] = target;
		return environment;
	}

	[Fact]
	public void StartUpClosesSplashStartsMusicAndOpensFeed()
	{
		// Half a second in, the splash is still up. One second later it has closed, and the feed
		// window shows the feed.xml entries: a title at depth two and its lblText one level
		// deeper.
		string output = Start.Run("wait 0.5; screen; wait 1; screen", Server());
		string[] screens = output.Split("labels:");
		Assert.NotEmpty(Start.Window(screens[0], "Splash"));
		Assert.Empty(Start.Window(screens[1], "Splash"));
		// Music must start after the UI manager logs that the app is ready.
		Assert.True(output.IndexOf("UIManager.OnReady: app ready") < output.IndexOf("sound: music"));
		Assert.Contains("    Comet spotted", Start.Window(screens[1], "mnuFeed"));
		Assert.Contains("      lblText: The rover found clay.", Start.Window(screens[1], "mnuFeed"));
		// With the Squaggle target, neither the feed window nor the blocker appears, even though
		// the same feed file is set.
		string squaggle = Start.Run("wait 2; screen", Server("Squaggle"));
		Assert.Empty(Start.Window(squaggle, "mnuFeed"));
		Assert.Empty(Start.Window(squaggle, "pnlBlocker"));
	}

	[Fact]
	public void FeedWindowLinksShareMoreAppsAndClose()
	{
		// Clicking the Mars rover entry opens its link. btnShare shares the more-apps description
		// of the app whose id equals the bundle identifier. The remaining buttons open the FAQ,
		// the space Twitter page and the more-apps window.
		string output = Start.Run("wait 2; click Mars rover; click btnShare; click btnFAQ; click btnTwitter; click btnMoreApps; screen; "
			+ "click txtApps; click btnClose; screen; key escape; screen", Server());
		Assert.Contains("url: http://news.example/rover\nlog: ShareApp: Sharing moreapps description for com.example.SolarViewer\nshare: See the planets up close.", output);
		Assert.Contains("url: http://apps.example/solar-explorer/solar-explorer-faq/", output);
		Assert.Contains("url: http://twitter.example/space", output);
		string[] screens = output.Split("labels:");
		Assert.Contains("  txtApps: Solar Viewer See the planets up close. Star Map Find the stars.", Start.Window(screens[0], "mnuMoreApps"));
		Assert.Contains("url: http://apps.example/solar", screens[1]);
		Assert.True(screens[1].IndexOf("mnuFeed") < screens[1].IndexOf("pnlBlocker"));
		// Escape closes both the feed window and its blocker.
		Assert.Empty(Start.Window(screens[2], "mnuFeed"));
		Assert.Empty(Start.Window(screens[2], "pnlBlocker"));
		Assert.Contains("url: http://apps.example/category/space-exploration/", Start.Run("wait 2; call mnuFeed.Show", Start.Installed()));
	}

	[Fact]
	public void EscapeAsksToQuitThenRatesOrQuits()
	{
		// Escape brings up a quit dialog whose Yes button reads Rate and whose No button reads
		// Quit. Yes opens the store page for the bundle id and then quits.
		string rate = Start.Run("wait 2; key escape; screen; click btnYes; screen", Start.Installed());
		Assert.Equal(new[] { "mnuMsg", "  lblTitle: Quit", "  lblText: Do you really want to quit?", "  btnYes", "    lblYes: Rate", "  btnNo", "    lblNo: Quit", "  btnClose" }, Start.Window(rate, "mnuMsg"));
		Assert.EndsWith("url: market://details?id=com.example.SolarViewer\nquit\n", rate);
		// No mutes the sound, logs the quit click and quits.
		Assert.EndsWith("sound: volume 0\nlog: click: quit from UIManager\nquit\n", Start.Run("wait 2; key escape; click btnNo; screen", Start.Installed()));
		// On Squaggle, escape quits at once: the output must end with quit, so nothing is printed
		// after it.
		Assert.EndsWith("quit\n", Start.Run("wait 2; key escape; screen", Server("Squaggle")));
		// With no more-apps file set, a direct share call uses a different text. Rate prints its
		// onClicked callback after the store link, and feedback opens the app's page.
		string calls = Start.Run("wait 2; call UIManager.ShareApp me true; click btnYes; call UIManager.RateApp me; click btnYes; call UIManager.GotoFeedback me", Start.Installed());
		Assert.Contains("share: Explore the planets", calls);
		Assert.Contains("url: market://details?id=com.example.SolarViewer\ncallback: onClicked", calls);
		Assert.Contains("url: http://apps.example/solar-explorer/", calls);
	}

	[Fact]
	public void FreeVersionShowsAdsAndKeepsSpacecraftLocked()
	{
		string output = Start.Run("wait 2; click btnSpeed; screen; call UIManager.UnlockSpacecraft; click btnMode; click btnSpacecraft; screen", Start.Installed());
		Assert.Contains("log: ad: banner", output);
		Assert.Contains("log: sound: paused\nlog: ad: interstitial\nlog: sound: resumed", output);
		Assert.DoesNotContain("  btnCalendar", Start.Window(output, "mnuSpeed"));
		Assert.DoesNotContain("  pnlDate", Start.Window(output, "mnuSpeed"));
		Assert.Contains("  btnUnlock", Start.Window(output, "mnuControl"));
		Assert.DoesNotContain("callback:", output);
		Assert.Equal(new[] { "hubble" }, Start.Targets(output));
	}
}
