/*
 * Draws up to amount cards whose current cost, as GetCurrentCost reports it, equals cost from the
 * chosen pile into hand, skipping uuidToIgnore. The drawn count then goes to every artifact's
 * OnDrawCard.
 */
using FSPRO;

namespace CobaltCore;

public class ASearchForCost : CardAction
{
	public int? uuidToIgnore;
	public int amount;
	public int cost;
	public bool showSpecificTooltip;
	public CardDestination from;

	public override void Begin(G g, State s, Combat c)
	{
		if (c == null)
			return;
		timer *= 0.5;
		// A from value not listed in the switch leaves the search on s.deck.
		var sourceCardList = s.deck;
		switch (from)
		{
			case CardDestination.Deck:
				sourceCardList = s.deck;
				break;
			case CardDestination.Hand:
				sourceCardList = c.hand;
				break;
			case CardDestination.Discard:
				sourceCardList = c.discard;
				break;
			case CardDestination.Exhaust:
				sourceCardList = c.exhausted;
				break;
		}
		int num = 0;
		// The walk goes backward from the last index, so if a drawn card leaves the list, the
		// lower indices still to be checked keep their positions.
		for (int i = sourceCardList.Count - 1; i >= 0 && num < amount; i--)
		{
			var card = sourceCardList[i];
			if (card.GetCurrentCost(s) == cost && card.uuid != uuidToIgnore) {
				// Stopping on a full hand returns at once, so earlier draws in this call trigger
				// no OnDrawCard and no sound.
				if (c.hand.Count >= Combat.MAX_HAND_SIZE)
				{
					c.PulseFullHandWarning();
					return;
				}
				num++;
				c.DrawCardIdx(s, i, from);
			}
		}
		// With no match, the timer is set to zero.
		if (num == 0) {
			timer = 0.0;
			return;
		}
		foreach (var artifact in s.EnumerateAllArtifacts())
			artifact.OnDrawCard(s, c, num);
		Audio.Play(Event.CardHandling);
	}

	public override Icon? GetIcon(State s) => new(Spr.icons_searchCard, amount);
}
