/// <summary>
/// Values fixed per build. A normal build forces no demo mode.
/// </summary>
public static class CCBuildVars
{
	public static readonly DemoMode? FORCE_DEMO_MODE = null;
}
