/*
 * Opens a player turn. Turn counters and flags are reset, energy is granted on every turn after
 * the first, then ship and artifact turn-start hooks run before the hand is drawn.
 */
namespace CobaltCore;

public class AStartPlayerTurn : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		c.turn++;
		c.isPlayerTurn = true;
		c.cardsPlayedThisTurn = 0;
		g.state.storyVars.combatTurnsThisRun++;
		g.state.storyVars.turnStart = true;
		if (c.turn != 1)
		{
			c.energy += c.GetTurnEnergy(s);
		}
		c.lowPriorityCooldown = 0.0;
		s.ship.OnBeginTurn(s, c);
		foreach (Artifact item in s.EnumerateAllArtifacts())
		{
			item.OnTurnStart(s, c);
		}
		c.DrawCards(s, c.GetDrawCount(s));
	}
}
