/// <summary>
/// Dialogue.MakeNextRoute maps each value to the next route; map falls through to MapRoute.
/// </summary>
public enum OnDone
{
	map,
	visitCurrent,
	runWin,
	vault,
	vaultMemory,
	vaultMemoryToNewRun
}
