/*
 * A temporary, single-use card costing 1. Playing it queues AActivateAllParts for the cannon part
 * type. Because it is flippable, flipping it toggles the cannon without playing the card.
 */
using System.Collections.Generic;

namespace CobaltCore;

[CardMeta(rarity = Rarity.common, deck = Deck.ares, dontOffer = true)]
public class AresSuperCannon : Card
{
	public override string Name()
		=> "War Mode";

	public override CardData GetData(State state)
	{
		return new CardData
		{
			cost = 1,
			retain = true,
			singleUse = true,
			temporary = true,
			flippable = true,
			description = Loc.T("card.AresSuperCannon.desc", "Both cannons are active until next turn. <c=keyword>Flip to toggle.</c>"),
			art = Spr.cards_Terminal
		};
	}

	public override List<CardAction> GetActions(State s, Combat c)
	{
		return new()
		{
			new AActivateAllParts(){ partType = PType.cannon },
		};
	}
	public override void OnFlip(G g)
    {
		// Flipping is not tied to combat, so the toggle is queued only when the current route is a
		// Combat. Otherwise OnFlip does nothing.
		if (g.state.route is Combat combat)
        {
			combat.QueueImmediate(new ATogglePart() { partType = PType.cannon });
		}
    }
}
