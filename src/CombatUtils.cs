/*
 * Works out what a shot fired at a world column hits: a drone in that column or a non-empty ship
 * part.
 */
using System.Collections.Generic;
using System.Linq;

public static class CombatUtils
{
	public static RaycastResult RaycastFromShipLocal(State s, Combat c, int fromX, bool targetPlayer)
	{
		Ship target = (targetPlayer ? s.ship : c.otherShip);
		// fromX is relative to the firing ship, the one not targeted: ship x 5 plus fromX 2 aims
		// at column 7.
		int worldX = (!targetPlayer ? s.ship : c.otherShip).x + fromX;
		return RaycastGlobal(c, target, fromDrone: false, worldX);
	}

	public static RaycastResult RaycastGlobal(Combat c, Ship target, bool fromDrone, int worldX)
	{
		// A drone keyed at this column blocks the ship, unless the shot comes from a drone.
		bool hitDrone = !fromDrone && c.stuff.ContainsKey(worldX);
		bool flag = false;
		if (target.HasNonEmptyPartAtWorldX(worldX))
		{
			flag = true;
		}
		bool hitShip = !hitDrone && flag;
		return new RaycastResult
		{
			hitShip = hitShip,
			hitDrone = hitDrone,
			worldX = worldX,
			fromDrone = fromDrone
		};
	}

	public static List<StuffBase> GetStuffInFrontOf(Combat c, Ship ship)
	{
		return (from s in c.stuff.Values
			where ship.GetPartAtWorldX(s.x) is Part part && part.type != PType.empty
			select s).ToList();
	}
}
