/*
 * After the enemy intents resolve, asks the enemy AI for its next intents and actions and assigns
 * each intent to the part at its fromX. It queues the decision's actions, calls the ship's
 * after-turn hook and then queues the environment turn.
 */
using System;
using System.Collections.Generic;

namespace CobaltCore;

public class AEnemyTurnAfter : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		timer = 0.0;
		if (c.otherShip.ai != null)
		{
			EnemyDecision enemyDecision = c.otherShip.ai.PickNextIntent(s, c, c.otherShip);
			if (enemyDecision.intents != null)
			{
				foreach (Intent item in enemyDecision.intents)
				{
					// An intent whose index lies outside the parts list is skipped and logged; in
					// debug builds it throws instead.
					if (item.fromX >= 0 && item.fromX < c.otherShip.parts.Count)
					{
						c.otherShip.parts[item.fromX].intent = item;
						continue;
					}
					string text = $"Tried to assign intent '{item}' to missing part at idx: {item.fromX}";
					if (FeatureFlags.Debug)
					{
						throw new Exception(text);
					}
					Log.Line(text);
				}
			}
			if (enemyDecision.actions != null)
			{
				c.Queue(enemyDecision.actions);
			}
		}
		c.otherShip.OnAfterTurn(s, c);
		c.Queue(new AEnvironmentTurn());
	}
}
