/*
 * Replaces every midrow object with a Geode at the same position. The Geode keeps the object's x,
 * lerped x, bubble shield, target side and age.
 */
using System.Collections.Generic;
using System.Linq;

namespace CobaltCore;

public class AMedusaField : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		// ToList takes a snapshot, so entries can be removed and replaced without changing the
		// collection being iterated.
		foreach (StuffBase item in c.stuff.Values.ToList())
		{
			c.stuff.Remove(item.x);
			Geode geode = new Geode
			{
				x = item.x,
				xLerped = item.xLerped,
				bubbleShield = item.bubbleShield,
				targetPlayer = item.targetPlayer,
				age = item.age
			};
			c.stuff[item.x] = geode;
		}
		Audio.Play(FSPRO.Event.Status_PowerDown);
	}

	public override List<Tooltip> GetTooltips(State s)
	{
		Combat combat = s.route as Combat;
		if (combat != null)
		{
			foreach (StuffBase value in combat.stuff.Values)
			{
				value.hilight = 2;
			}
		}
		return new List<Tooltip>
		{
			new TTGlossary("action.medusaField")
		};
	}

	public override Icon? GetIcon(State s)
	{
		return new Icon(Spr.icons_medusaField, null, Colors.textMain);
	}
}
