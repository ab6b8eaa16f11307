/*
 * Reorders the targeted ship's parts at random with the action RNG, so each part can end up in a
 * different column relative to the ship's x.
 */
using System.Linq;
using FSPRO;

namespace CobaltCore;

public class AShuffleShip : CardAction
{
	public bool targetPlayer;
	
	public override void Begin(G g, State s, Combat c)
	{
		Ship ship = targetPlayer ? s.ship : c.otherShip;
		if (ship is null)
			return;
		
		ship.parts = ship.parts.Shuffle(s.rngActions).ToList();
		Audio.Play(Event.Status_PowerUp);
	}
	
	public override string GetUpgradeText(State s) => Loc.T("action.AShuffleShip.GetUpgradeText", "Shuffle ship parts");
}
