/*
 * Queues the fight modifier's environment actions when a modifier is set, then the start of the
 * player's turn.
 */
using System.Collections.Generic;

namespace CobaltCore;

public class AEnvironmentTurn : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		timer = 0.0;
		FightModifier modifier = c.modifier;
		if (modifier != null)
		{
			c.Queue(modifier.GetEnvironmentTurnActions(s, c));
		}
		c.Queue(new AStartPlayerTurn());
	}
}
