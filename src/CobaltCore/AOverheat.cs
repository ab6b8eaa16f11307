/*
 * Overheating deals 1 direct hull damage to the targeted ship, clears its heat and queues the
 * overheat effect. Only when the target is the player does it also set the justOverheated story
 * flag and call AfterPlayerOverheat on every artifact. The timer is set to 1.0 even if the ship is
 * missing.
 */
using System.Collections.Generic;
using FSPRO;

namespace CobaltCore;

public class AOverheat : CardAction
{
	public bool targetPlayer;
	
	public override void Begin(G g, State s, Combat c)
	{
		timer = 1.0;
		var ship = targetPlayer ? s.ship : c.otherShip;
		if (ship is null)
			return;
		
		ship.DirectHullDamage(s, c, 1);
		ship.Set(Status.heat, 0);
		Audio.Play(Event.Hits_HitHurt);
		ship.pendingEffects.Add(Ship.MiscEffects.Overheat);
		if (targetPlayer)
			g.state.storyVars.justOverheated = true;
		
		if (targetPlayer)
		{
			foreach (var artifact in s.EnumerateAllArtifacts())
				artifact.AfterPlayerOverheat(s, c);
		}
	}

	public override Icon? GetIcon(State s) => new(Spr.icons_overheat, null, Colors.textMain);

	public override List<Tooltip> GetTooltips(State s) => [new TTGlossary("action.overheat")];
}
