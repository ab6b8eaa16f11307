using System.Collections.Generic;

/// <summary>
/// Tooth's card "Lightning in a Bottle": stores stun charge, so the next attacks stun the parts
/// they hit. Kept in hand between turns and exhausted on use. A is free, B stores one more.
/// </summary>
[CardMeta(deck = Deck.tooth, rarity = Rarity.common, upgradesTo = [Upgrade.A, Upgrade.B])]
public class LightningBottle : Card
{
	public override string Name() => "Lightning in a Bottle";

	public override CardData GetData(State state) => new() { cost = upgrade == Upgrade.A ? 0 : 1, retain = true, exhaust = true };

	public override List<CardAction> GetActions(State s, Combat c)
		=> [new AStatus { status = Status.stunCharge, statusAmount = upgrade == Upgrade.B ? 3 : 2, targetPlayer = true }];
}
