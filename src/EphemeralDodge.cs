using System.Collections.Generic;

/// <summary>
/// A gift for one fight: temporary, so it leaves the deck when the next combat ends. Gives two
/// evade.
/// </summary>
[CardMeta(deck = Deck.colorless, rarity = Rarity.common, dontOffer = true)]
public class EphemeralDodge : Card
{
	public override string Name() => "Ephemeral Dodge";

	public override CardData GetData(State state) => new() { cost = 1, temporary = true, art = Spr.cards_Dodge };

	public override List<CardAction> GetActions(State s, Combat c)
		=> [new AStatus { status = Status.evade, statusAmount = 2, targetPlayer = true }];
}
