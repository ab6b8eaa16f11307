/*
 * Takes the card out of hand, plays its exhaust effect and sends it to the exhaust pile. It then
 * puts a delay of delayTimer at the front of the queue.
 */
using System.Collections.Generic;

namespace CobaltCore;

public class AExhaustOtherCard : CardAction
{
	public Card? card;

	public double delayTimer = 0.5;

	public override void Begin(G g, State s, Combat c)
	{
		timer = 0.0;
		c.hand.Remove(card);
		card.ExhaustFX();
		c.SendCardToExhaust(s, card);
		c.QueueImmediate(new ADelay
		{
			timer = delayTimer
		});
	}
}
