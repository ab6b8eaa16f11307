/*
 * A zero-cost, temporary, single-use card whose only action is ATogglePart on the cannon part
 * type. Unlike AresSuperCannon it is not flippable, so it toggles only when played.
 */
using System.Collections.Generic;

namespace CobaltCore;

[CardMeta(rarity = Rarity.common, deck = Deck.ares, dontOffer = true)]
public class AresToggleCannon : Card
{
	public override string Name()
		=> "Toggle Cannon";

	public override CardData GetData(State state)
	{
		return new CardData
		{
			cost = 0,
			retain = true,
			singleUse = true,
			temporary = true,
			description = Loc.T("card.AresToggleCannon.desc", "Toggle which cannon is active."),
			art = Spr.cards_Terminal
		};
	}

	public override List<CardAction> GetActions(State s, Combat c)
	{
		return new()
		{
			new ATogglePart(){ partType = PType.cannon }
		};
	}
}
