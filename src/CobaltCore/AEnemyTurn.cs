/*
 * Starts the enemy ship's turn, then queues the chain that applies its intents one at a time.
 */
using System.Collections.Generic;

namespace CobaltCore;

public class AEnemyTurn : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		timer = 0.0;
		c.otherShip.OnBeginTurn(s, c);
		c.Queue(new ANextEnemyIntent());
	}
}
