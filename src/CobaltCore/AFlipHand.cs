using System.Linq;
using System.Collections.Generic;

namespace CobaltCore;

public class AFlipHand : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		// Reverses hand order, then toggles every card's flipped state and restarts its flip animation.
		c.hand.Reverse();
		foreach (Card item in c.hand)
		{
			item.flipAnim = 1.0;
			item.flipped = !item.flipped;
		}
		Audio.Play(FSPRO.Event.CardHandling);
	}

	public override List<Tooltip>? GetTooltips(State s)
	{
		return new List<Tooltip>
		{
			new TTGlossary("action.flipHand")
		};
	}

	public override Icon? GetIcon(State s)
	{
		return new Icon(Spr.icons_flipHand, null, Colors.textMain);
	}
}
