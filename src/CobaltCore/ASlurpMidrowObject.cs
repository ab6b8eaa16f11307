/*
 * Takes the midrow object in a ship's column and turns it into a ReleaseCard in hand holding a
 * copy whose targetPlayer is flipped; the original leaves the midrow. The column is fromX relative
 * to the ship, or the first active missile bay when fromX is null. With neither, nothing happens.
 */
using System.Collections.Generic;
using FSPRO;

namespace CobaltCore;

public class ASlurpMidrowObject : CardAction
{
	public int? fromX;
	public bool spawnedByPlayer = true;
	public int offset;
	
	//if null, then search for first active missile
	public int GetWorldX(State s, Combat c)
	{
		var ship = spawnedByPlayer ? s.ship : c.otherShip!;
		// A null fromX makes the sum null, so ?? falls back to the bay: ship x 4 with the bay at
		// index 2 gives 6. Begin returns before this call when no active bay exists, since
		// FindIndex would give -1.
		return (fromX + ship.x) ?? (ship.parts.FindIndex((Part p) => p.type == PType.missiles && p.active) + ship.x);
	}
	
	public override void Begin(G g, State s, Combat c)
	{
		var ship = spawnedByPlayer ? s.ship : c.otherShip!;

		if (fromX is null && ship.parts.FindIndex((Part p) => p.type == PType.missiles && p.active) == -1)
			return;
		var worldX = GetWorldX(s, c);
		// The part in that column, if there is one, pulses even when there is nothing to catch.
		var part = ship.GetPartAtWorldX(worldX);
		if (part is not null)
			part.pulse = 1.0;

		ParticleBursts.DroneSpawn(worldX, spawnedByPlayer);
		if (c.stuff.TryGetValue(worldX, out var obj))
		{
			// The copy is taken before the flip, and the original is removed from stuff by its
			// column key.
			obj = Mutil.DeepCopy(obj);
			obj.targetPlayer = !obj.targetPlayer;
			Audio.Play(Event.Drones_MissileLaunch);
			c.stuff.Remove(worldX);
			c.QueueImmediate(new AAddCard { card = new ReleaseCard { thing = obj }, destination = CardDestination.Hand });
		}
	}
	
	public override List<Tooltip> GetTooltips(State s)
	{
		List<Tooltip> list = [];
		// The tooltip always looks at the player ship's first active missile bay, whatever fromX
		// and spawnedByPlayer say. It highlights that part and any object in front of it.
		int num = s.ship.parts.FindIndex((Part p) => p.type == PType.missiles && p.active);
		if (num != -1)
		{
			s.ship.parts[num].hilight = true;
			if (s.route is Combat combat)
			{
				int key = s.ship.x + num;
				StuffBase value;
				if (combat.stuff.TryGetValue(key, out value))
				{
					value.hilight = 2;
				}
			}
		}
		list.Add(new TTGlossary("action.catch"));
		list.Add(new TTCard
		{
			card = new ReleaseCard()
		});
		return list;
	}

	public override Icon? GetIcon(State s) => new(Spr.icons_catch);
}
