/// <summary>
/// Missile kinds set on IntentMissile; Knight and PirateBoss use heavy, and OxygenLeakGuy uses
/// normal.
/// </summary>
public enum MissileType
{
	normal,
	heavy,
	seeker,
	breacher,
	corrode
}
