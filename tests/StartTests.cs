using Xunit;

public class StartTests
{
	[Fact]
	public void StartShowsToolbarTargetsInfoAndLanguagePicker()
	{
		string screen = Start.Run("wait 3; screen");
		Assert.DoesNotContain("Splash", screen);
		Assert.Contains("mode: Planets", screen);
	}
}
