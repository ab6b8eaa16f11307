/*
 * Queues an attack at the front of the queue whose damage is the player's missing shield, passed
 * through Card.GetActualDamage. The tooltip highlights the first active cannon and any
 * JupiterDrone. It adds a stun entry when stunCharge is positive, and a warning in combat when
 * neither a cannon nor a JupiterDrone exists.
 */
using System.Collections.Generic;
using System.Linq;

namespace CobaltCore;

public class AHelpDrakeShieldAttack : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		int GetMissingShield(State s)
		{
			int maxShield = s.ship.GetMaxShield();
			int num = s.ship.Get(Status.shield);
			// Example: a max shield of 5 with 2 shield gives 3.
			return maxShield - num;
		}

		timer = 0.0;
		c.QueueImmediate(new AAttack
		{
			damage = Card.GetActualDamage(s, GetMissingShield(s))
		});
	}

	/// <summary>
	/// True for any cannon part, active or not, or for any JupiterDrone in the midrow.
	/// </summary>
	private bool DoWeHaveCannonsThough(State s)
	{
		foreach (Part part in s.ship.parts)
		{
			if (part.type == PType.cannon)
			{
				return true;
			}
		}
		if (s.route is Combat combat)
		{
			foreach (StuffBase value in combat.stuff.Values)
			{
				if (value is JupiterDrone)
				{
					return true;
				}
			}
		}
		return false;
	}

	public override List<Tooltip>? GetTooltips(State s)
	{
		List<Tooltip> list = new List<Tooltip>();
		Part part = s.ship.parts.FirstOrDefault((Part p) => p.type == PType.cannon && p.active);
		if (part != null)
		{
			part.hilight = true;
		}
		if (s.route is Combat combat)
		{
			foreach (StuffBase value in combat.stuff.Values)
			{
				if (value is JupiterDrone)
				{
					value.hilight = 2;
				}
			}
		}
		list.Add(new TTGlossary("action.attack.name"));
		if (s.ship.Get(Status.stunCharge) > 0)
		{
			list.Add(new TTGlossary("action.stun"));
		}
		if (s.route is Combat && !DoWeHaveCannonsThough(s))
		{
			list.Add(new TTGlossary("action.attackFailWarning.desc"));
		}
		return list;
	}
}
