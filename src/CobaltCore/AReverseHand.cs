/*
 * Reverses the hand order, then staggers each card's flipAnim by 0.15 in the new order: 1.0, 1.15,
 * 1.3 and so on.
 */
using System;
using System.Collections.Generic;
using FSPRO;

namespace CobaltCore;

public class AReverseHand : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		c.hand.Reverse();
		var num = 0.0;
		foreach (var card in c.hand)
		{
			card.flipAnim = 1.0 + num;
			num += 0.15;
		}
		Audio.Play(Event.CardHandling);
	}

	public override List<Tooltip> GetTooltips(State s) => [new TTGlossary("action.reverseHand")];

	public override Icon? GetIcon(State s) => new(Spr.icons_reverseHand);
}
