using System.Collections.Generic;

/// <summary>
/// A gift for one fight: temporary, so it leaves the deck when the next combat ends. Heals 3
/// hull once; it exhausts, so it cannot heal every turn.
/// </summary>
[CardMeta(deck = Deck.colorless, rarity = Rarity.common, dontOffer = true)]
public class EphemeralRepairs : Card
{
	public override string Name() => "Ephemeral Repairs";

	public override CardData GetData(State state) => new() { cost = 1, temporary = true, exhaust = true, art = Spr.cards_Repairs };

	public override List<CardAction> GetActions(State s, Combat c) => [new AHeal { healAmount = 3, targetPlayer = true }];
}
