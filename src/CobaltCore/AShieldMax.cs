/*
 * Changes the targeted ship's base max shield by amount, which may be negative, trims the current
 * shield to fit, and queues max-hull particles.
 */
using System;
using System.Collections.Generic;
using FSPRO;

namespace CobaltCore;

public class AShieldMax : CardAction
{
	public int amount;
	public bool targetPlayer;
	
	public override List<Tooltip> GetTooltips(State s)
	{
		List<Tooltip> list = [];
		list.Add(new TTGlossary(amount >= 0 ? "action.shieldMax" : "action.shieldMaxNegative", Math.Abs(amount)));
		return list;
	}
	
	public override void Begin(G g, State s, Combat c)
	{
		Ship? ship = targetPlayer ? s.ship : c.otherShip;
		if (ship is null)
			return;
		
		ship.shieldMaxBase += amount;
		// The shield is trimmed against shieldMaxBase only: base 4 with 3 shield and amount -2
		// leaves 2 shield.
		ship.Set(Status.shield, Math.Min(ship.shieldMaxBase, ship.Get(Status.shield)));
		ship.pendingMaxHullParticles += 20.0;
		// An amount of zero plays the power-down sound.
		Audio.Play(amount > 0 ? Event.Status_PowerUp : Event.Status_PowerDown);
	}
	
	public override string GetUpgradeText(State s) => Loc.T("action.shieldMax.GetUpgradeText", "{0} {1} Max Shield", amount >= 0 ? "+" : "-", Math.Abs(amount));

	public override Icon? GetIcon(State s) => new(amount >= 0 ? Spr.icons_shieldMax : Spr.icons_shieldMaxNegative, amount, Colors.healthBarShield);
}
