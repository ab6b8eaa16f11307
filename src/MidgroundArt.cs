/// <summary>
/// Midground layer for BGVanilla; LightFighter sets JaggedRocks and OxygenLeakGuy sets ScrapField.
/// </summary>
public enum MidgroundArt
{
	Asteroids,
	SpaceStation,
	ScrapField,
	JaggedRocks,
	PlayerShipHusks
}
