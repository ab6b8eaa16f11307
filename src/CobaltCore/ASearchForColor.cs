/*
 * Draws up to amount cards of the given deck from the chosen pile into hand, skipping the card
 * with uuidToIgnore. If any were drawn, it passes the count to every artifact's OnDrawCard.
 */
using FSPRO;

namespace CobaltCore;

public class ASearchForColor : CardAction
{
	public int? uuidToIgnore;
	public int amount;
	public Deck deck;
	public bool showSpecificTooltip;
	public CardDestination from;

	public override void Begin(G g, State s, Combat c)
	{
		if (c == null)
			return;
		timer *= 0.5;
		// s.deck is the default, so a from value not listed in the switch searches the deck.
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
		// The search walks from the end, so if DrawCardIdx removes index i, the lower indices
		// still to be visited do not shift.
		for (int i = sourceCardList.Count - 1; i >= 0 && num < amount; i--)
		{
			var card = sourceCardList[i];
			if (card.GetMeta().deck == deck && card.uuid != uuidToIgnore) {
				// A full hand ends the search at once. Cards already drawn then get no artifact
				// notification and no sound.
				if (c.hand.Count >= Combat.MAX_HAND_SIZE)
				{
					c.PulseFullHandWarning();
					return;
				}
				num++;
				c.DrawCardIdx(s, i, from);
			}
		}
		// When nothing matched, the timer is set to zero so the action adds no delay.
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
