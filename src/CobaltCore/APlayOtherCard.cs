/*
 * Plays the card at the zero-based handPosition through Combat.TryPlayCard, passing
 * exhaustThisCardAfterwards along. If the position is past the end of the hand, it only plays the
 * card-handling sound.
 */
using System.Collections.Generic;
using FSPRO;

namespace CobaltCore;

public class APlayOtherCard : CardAction
{
	public int handPosition;
	public bool exhaustThisCardAfterwards;
	
	public override void Begin(G g, State s, Combat c)
	{
		// Position 2 needs at least 3 cards in hand.
		if (c.hand.Count > handPosition)
		{
			var otherCard = c.hand[handPosition];
			c.TryPlayCard(s, otherCard, true, exhaustThisCardAfterwards);
		}
		else
			Audio.Play(Event.CardHandling);
	}

	public override List<Tooltip> GetTooltips(State s)
	{
		List<Tooltip> list = [new TTGlossary("action.bypass")];
		if (exhaustThisCardAfterwards)
			list.Add(new TTGlossary("cardtrait.exhaust"));
		return list;
	}

	public override Icon? GetIcon(State s) => new(Spr.icons_bypass, handPosition, Colors.textMain);
}
