/*
 * Changes the chosen ship's max hull by amount, then lowers hull to the new max if needed and adds
 * particles. The sign of amount picks the glossary key, the icon and the sound.
 */
using System;
using System.Collections.Generic;

namespace CobaltCore;

public class AHullMax : CardAction
{
	public int amount;

	public bool targetPlayer;

	public override List<Tooltip> GetTooltips(State s)
	{
		return new List<Tooltip>
		{
			new TTGlossary((amount >= 0) ? "action.hullMax" : "action.hullMaxNegative", Math.Abs(amount))
		};
	}

	public override void Begin(G g, State s, Combat c)
	{
		Ship ship = (targetPlayer ? s.ship : c.otherShip);
		if (ship != null)
		{
			ship.hullMax += amount;
			// This only ever lowers hull and never heals: hull 10 of 10 with amount -3 becomes 7
			// of 7, while +3 gives 10 of 13.
			ship.hull = Math.Min(ship.hullMax, ship.hull);
			ship.pendingMaxHullParticles += 20.0;
			Audio.Play((amount > 0) ? FSPRO.Event.Status_PowerUp : FSPRO.Event.Status_PowerDown);
		}
	}

	public override string GetUpgradeText(State s)
	{
		return Loc.T("action.hullMax.GetUpgradeText", "{0} {1} Max Hull", (amount >= 0) ? "+" : "-", Math.Abs(amount));
	}

	public override Icon? GetIcon(State s)
	{
		return new Icon(amount >= 0 ? Spr.icons_hullMax : Spr.icons_hullMaxNegative, amount, Colors.healthBarHealth);
	}
}
