using System.Linq;
using Xunit;

public class EngineTests
{
	// The intro waits for a touch, then moves on to the main menu once.
	[Fact]
	public void IntroGoesToMainMenuOnTouch()
	{
		Assert.DoesNotContain("scene: main_menu", Host.Runner.Run("intro_sequence", "frames 5"));
		string[] lines = Host.Runner.Run("intro_sequence", "frames 5; click 100 100; frames 2").Split('\n');
		Assert.Single(lines, l => l.Trim() == "scene: main_menu");
	}
}
