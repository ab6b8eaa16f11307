using System.Reflection;

public class StartTests
{
	// Starts the real game in a window (the CI's Xvfb display) and runs frames until the loading
	// queue is done and the main menu is up; any exception fails the test.
	[Fact]
	public void TheGameLoadsAndReachesTheMainMenu()
	{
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
		}
	}
}
