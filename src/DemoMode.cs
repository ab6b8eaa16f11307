/// <summary>
/// Demo variants; declaration order gives PAX the underlying value zero.
/// </summary>
public enum DemoMode
{
	PAX,
	NextFest,
	LondonDemoStation
}
