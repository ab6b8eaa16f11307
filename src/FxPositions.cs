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

	/// <summary>
	/// Anchor for all other positions: the ship origin in arena pixels shifted 7 px right. Every
	/// offset below flips sign with isPlayer, so player points face negative y and enemy points
	/// positive y.
	/// </summary>
	public static Vec Hull(int worldX, bool isPlayer)
	{
		return CENTER_OFFSET + Combat.GetShipOriginArenaPixels(worldX, isPlayer);
	}

	public static Vec WallImpact(int worldX, bool isPlayer)
	{
		return Hull(worldX, isPlayer) + new Vec(0.0, isPlayer ? (-6.0) : 6.0);
	}

	public static Vec Miss(int worldX, bool isPlayer)
	{
		return Hull(worldX, isPlayer) + new Vec(0.0, isPlayer ? 150.0 : (-150.0));
	}

	public static Vec Shield(int worldX, bool isPlayer)
	{
		return Hull(worldX, isPlayer) + new Vec(0.0, isPlayer ? (-25.0) : 25.0);
	}

	public static Vec Cannon(int worldX, bool isPlayer)
	{
		// The literals repeat the private constants, so changing a constant alone moves nothing.
		return Hull(worldX, isPlayer) + new Vec(0.0, isPlayer ? (-21.0) : 21.0);
	}

	public static Vec Back(int worldX, bool isPlayer)
	{
		return Hull(worldX, isPlayer) + new Vec(0.0, isPlayer ? 21.0 : (-21.0));
	}

	public static Vec WayBack(int worldX, bool isPlayer)
	{
		return Hull(worldX, isPlayer) + new Vec(0.0, isPlayer ? 300.0 : (-300.0));
	}

	public static Vec Missile(int worldX, bool isPlayer)
	{
		return Hull(worldX, isPlayer) + new Vec(0.0, isPlayer ? (-14.0) : 14.0);
	}

	public static Vec Drone(int worldX)
	{
		// Midpoint of the two ships' hulls at this column, where drones sit between the fleets.
		return (Hull(worldX, isPlayer: true) + Hull(worldX, isPlayer: false)) / 2.0;
	}

	public static Vec DroneCannon(int worldX, bool targetPlayer)
	{
		return Drone(worldX) + new Vec(0.0, targetPlayer ? (-5) : 5);
	}
}
