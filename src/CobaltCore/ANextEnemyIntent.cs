/*
 * Applies and clears the intent of the leftmost part that has one, then queues itself again, one
 * intent per action. When no part holds an intent, it queues the after-turn step instead.
 */
using System.Collections.Generic;

namespace CobaltCore;

public class ANextEnemyIntent : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		timer = 0.0;
		int num = c.otherShip.parts.FindIndex((Part p) => p.intent != null);
		if (num != -1)
		{
			Part part = c.otherShip.parts[num];
			part.intent?.Apply(s, c, c.otherShip);
			part.intent = null;
			c.Queue(new ANextEnemyIntent());
		}
		else
		{
			c.Queue(new AEnemyTurnAfter());
		}
	}
}
