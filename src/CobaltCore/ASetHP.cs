/*
 * Sets the targeted ship's hull to healthAmount, capped at hullMax. The power-up sound plays when
 * the requested value is at least the old hull, checked before the cap: hull 5, hullMax 10 and
 * healthAmount 12 give hull 10 with the power-up sound.
 */
using System.Collections.Generic;
using FSPRO;

namespace CobaltCore;

public class ASetHP : CardAction
{
	public int healthAmount;
	public bool targetPlayer;
	
	public override void Begin(G g, State s, Combat c)
	{
		var ship = targetPlayer ? s.ship : c.otherShip;
		if (ship == null)
			return;
		
		var isTheValueSetHigher = ship.hull <= healthAmount;
		ship.hull = healthAmount;
		if (ship.hull > ship.hullMax)
			ship.hull = ship.hullMax;
		Audio.Play(isTheValueSetHigher ? Event.Status_PowerUp : Event.Status_PowerDown);
	}
	
	public override List<Tooltip> GetTooltips(State s)
	{
		List<Tooltip> list = [];
		list.Add(new TTGlossary("action.setHealth", healthAmount));
		return list;
	}
	
	public override Icon? GetIcon(State s) => new(Spr.icons_setHealth, healthAmount);
}
