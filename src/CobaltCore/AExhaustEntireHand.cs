/*
 * Queues one exhaust action for each card in hand, each with a 0.3 delay, so the cards leave one
 * after another.
 */
using System.Collections.Generic;

namespace CobaltCore;

public class AExhaustEntireHand : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		timer = 0.0;
		// Only queuing happens here, so c.hand is not changed while it is being iterated.
		foreach (Card item in c.hand)
		{
			c.Queue(new AExhaustOtherCard
			{
				card = item,
				delayTimer = 0.3
			});
		}
	}

	public override List<Tooltip>? GetTooltips(State s)
	{
		return new List<Tooltip>
		{
			new TTGlossary("action.exhaustHand")
		};
	}

	public override Icon? GetIcon(State s)
	{
		return new Icon(Spr.icons_exhaust, null, Colors.textMain);
	}
}
