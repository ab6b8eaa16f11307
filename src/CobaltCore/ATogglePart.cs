/*
 * Moves the active flag to the next part of partType on a ship, wrapping around, so exactly that
 * part is active among parts of the type. GetNextEnabledPartX computes the current and next
 * indices. Begin applies them, and GetTooltips highlights them. Nothing changes if the ship is
 * absent or has no part of the type, though Begin still plays the sound.
 */
using System.Collections.Generic;
using System.Linq;

namespace CobaltCore;

public class ATogglePart : CardAction
{
	private class Res
	{
		public Ship target;

		public int currentPartX;

		public int nextPartX;
	}

	public bool targetPlayer = true;

	public bool mute;

	public PType partType;

	public override void Begin(G g, State s, Combat c)
	{
		Res? nextEnabledPartX = GetNextEnabledPartX(s, c);
		if (nextEnabledPartX != null)
		{
			List<Part> parts = nextEnabledPartX.target.parts;
			for (int i = 0; i < parts.Count; i++)
			{
				Part part = parts[i];
				if (part.type == partType)
				{
					part.active = i == nextEnabledPartX.nextPartX;
				}
			}
		}
		Audio.Play(Event.TogglePart);
	}

	private Res? GetNextEnabledPartX(State s, Combat c)
	{
		Ship ship = (targetPlayer ? s.ship : c.otherShip);
		if (ship == null)
		{
			return null;
		}
		List<int> list = (from kv in ship.parts.Select((Part p, int i) => new
			{
				part = p,
				x = i
			})
			where kv.part.type == partType
			select kv.x).ToList();
		if (list.Count == 0)
		{
			return null;
		}
		int currentPartX = ship.parts.FindIndex((Part p) => p.type == partType && p.active);
		// Steps to the entry after the current active index in the list of matching indices,
		// wrapping at the end. Example: indices [1,4,6] with 4 active give 6, and with 6 active
		// give 1. With none active, currentPartX is -1, the search also returns -1, and the result
		// is the first entry.
		int index = (list.FindIndex((int x) => x == currentPartX) + 1) % list.Count;
		return new Res
		{
			target = ship,
			currentPartX = currentPartX,
			nextPartX = list[index]
		};
	}

	public override List<Tooltip>? GetTooltips(State s)
	{
		if (s.route is Combat combat)
		{
			Res? nextEnabledPartX = GetNextEnabledPartX(s, combat);
			if (nextEnabledPartX != null)
			{
				nextEnabledPartX.target.parts[nextEnabledPartX.nextPartX].hilightToggle = true;
				if (nextEnabledPartX.currentPartX >= 0)
				{
					nextEnabledPartX.target.parts[nextEnabledPartX.currentPartX].hilightToggle = true;
				}
			}
		}
		return new List<Tooltip>();
	}
}
