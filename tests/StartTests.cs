using System.Reflection;

public class StartTests
{
	// Starts the real game in a window (the CI's Xvfb display) and runs frames until the loading
	// queue is done and the main menu is up; any exception fails the test.
	[Fact]
	public void TheGameLoadsAndReachesTheMainMenu()
	{
		// Settings go to a temporary save location, not the user's own.
		string? oldSaveLocation = FeatureFlags.OverrideSaveLocation;
		FeatureFlags.OverrideSaveLocation = Path.Combine(Path.GetTempPath(), "starttests-" + Guid.NewGuid());
		using MG mg = new MG();
		try
		{
			for (int frame = 0; frame < 200 && (mg.loadingQueue != null || frame < 10); frame++)
				mg.RunOneFrame();
			Assert.Null(mg.loadingQueue);
			G g = (G)typeof(MG).GetField("g", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(mg)!;
			Assert.IsType<MainMenu>(g.metaRoute);
		}
		finally
		{
			MG.inst = null!;
			FeatureFlags.OverrideSaveLocation = oldSaveLocation;
		}
	}
}
