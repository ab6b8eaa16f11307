using System.Collections.Generic;

/// <summary>
/// A gift for one fight: temporary, so it leaves the deck when the next combat ends. A 3-damage
/// shot.
/// </summary>
[CardMeta(deck = Deck.colorless, rarity = Rarity.common, dontOffer = true)]
public class EphemeralCannon : Card
{
	public override string Name() => "Ephemeral Cannon";

	public override CardData GetData(State state) => new() { cost = 1, temporary = true, art = Spr.cards_Cannon };

	public override List<CardAction> GetActions(State s, Combat c) => [new AAttack { damage = GetDmg(s, 3) }];
}
