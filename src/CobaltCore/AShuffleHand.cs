/*
 * Shuffles the hand into a new list with the shuffle RNG, then staggers each card's flipAnim by
 * 0.15 in the new order, starting at 1.0.
 */
using System.Collections.Generic;
using System.Linq;
using FSPRO;

namespace CobaltCore;

public class AShuffleHand : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		c.hand = c.hand.Shuffle(g.state.rngShuffle).ToList();
		var num = 0.0;
		foreach (var card in c.hand)
		{
			card.flipAnim = 1.0 + num;
			num += 0.15;
		}
		Audio.Play(Event.CardHandling);
	}
	
	public override List<Tooltip> GetTooltips(State s) => [new TTGlossary("action.shuffleHand")];

	public override Icon? GetIcon(State s) => new(Spr.icons_shuffleHand);
}
