/// <summary>
/// Arena-pixel anchor points for combat effects, each built from a ship's origin plus a 7 px x
/// shift. Every point moves only along y, and the offset's sign flips with isPlayer, so a
/// player-side point mirrors the enemy-side one.
/// </summary>
public static class FxPositions
{
	private const double CANNON_LENGTH = 21.0;

	private const double BACK_OFFSET = -21.0;

	private const double WAYBACK_OFFSET = -300.0;

	private const double MISSILE_LENGTH = 14.0;

	private const double SHIELD_OFFSET = 25.0;

	private const double MISS_OFFSET = 150.0;

	private const double WALL_IMPACT_OFFSET = -6.0;

	private static Vec CENTER_OFFSET = new Vec(7.0, 0.0);

	public static Vec Hull(int worldX, bool isPlayer)
	{
		return CENTER_OFFSET + Combat.GetShipOriginArenaPixels(worldX, isPlayer);
	}

	public static Vec WallImpact(int worldX, bool isPlayer)
	{
		return Hull(worldX, isPlayer) + new Vec(0.0, isPlayer ? WALL_IMPACT_OFFSET : (-WALL_IMPACT_OFFSET));
	}

	public static Vec Miss(int worldX, bool isPlayer)
	{
		return Hull(worldX, isPlayer) + new Vec(0.0, isPlayer ? MISS_OFFSET : (-MISS_OFFSET));
	}

	public static Vec Shield(int worldX, bool isPlayer)
	{
		return Hull(worldX, isPlayer) + new Vec(0.0, isPlayer ? (-SHIELD_OFFSET) : SHIELD_OFFSET);
	}

	/// <summary>
	/// For the player side the cannon sits 21 px toward lower y, and for the enemy side 21 px
	/// toward higher y.
	/// </summary>
	public static Vec Cannon(int worldX, bool isPlayer)
	{
		return Hull(worldX, isPlayer) + new Vec(0.0, isPlayer ? (-CANNON_LENGTH) : CANNON_LENGTH);
	}

	public static Vec Back(int worldX, bool isPlayer)
	{
		// BACK_OFFSET is negative, so Back lands opposite Cannon: +21 for the player and −21 for
		// the enemy. WayBack does the same at 300.
		return Hull(worldX, isPlayer) + new Vec(0.0, isPlayer ? (-BACK_OFFSET) : BACK_OFFSET);
	}

	public static Vec WayBack(int worldX, bool isPlayer)
	{
		return Hull(worldX, isPlayer) + new Vec(0.0, isPlayer ? (-WAYBACK_OFFSET) : WAYBACK_OFFSET);
	}

	public static Vec Missile(int worldX, bool isPlayer)
	{
		return Hull(worldX, isPlayer) + new Vec(0.0, isPlayer ? (-MISSILE_LENGTH) : MISSILE_LENGTH);
	}

	/// <summary>
	/// Takes the midpoint of both ships' hull points at the same worldX. DroneCannon then nudges it
	/// 5 px, toward negative y when targetPlayer.
	/// </summary>
	public static Vec Drone(int worldX)
	{
		return (Hull(worldX, isPlayer: true) + Hull(worldX, isPlayer: false)) / 2.0;
	}

	public static Vec DroneCannon(int worldX, bool targetPlayer)
	{
		return Drone(worldX) + new Vec(0.0, targetPlayer ? (-5) : 5);
	}
}
