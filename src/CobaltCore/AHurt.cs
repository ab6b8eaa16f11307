/*
 * Damages the chosen ship by hurtAmount, straight to hull by default or through the ship's normal
 * damage path when hurtShieldsFirst is set.
 */
using System.Collections.Generic;

namespace CobaltCore;

public class AHurt : CardAction
{
	public int hurtAmount;

	public bool targetPlayer;

	public bool hurtShieldsFirst;

	public override List<Tooltip> GetTooltips(State s)
	{
		return new List<Tooltip>
		{
			new TTGlossary("action.hurt", hurtAmount)
		};
	}

	public override void Begin(G g, State s, Combat c)
	{
		Ship ship = (targetPlayer ? s.ship : c.otherShip);
		if (ship != null)
		{
			if (!hurtShieldsFirst)
			{
				ship.DirectHullDamage(s, c, hurtAmount);
			}
			else
			{
				// Uses normal damage instead of direct hull damage, with the extra arguments fixed
				// as shown.
				ship.NormalDamage(s, c, hurtAmount, -999, false, true);
			}
			Audio.Play(FSPRO.Event.Hits_HitHurt);
		}
	}

	public override Icon? GetIcon(State s)
	{
		return new Icon(Spr.icons_hurt, hurtAmount, Colors.hurt);
	}
}
