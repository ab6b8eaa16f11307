using System.Collections.Generic;

/// <summary>
/// Tooth's card: a dance step. Moves the ship two columns (flippable, so either way) and gains
/// evade. A is free, B steps three columns and gains two evade.
/// </summary>
[CardMeta(deck = Deck.tooth, rarity = Rarity.common, upgradesTo = [Upgrade.A, Upgrade.B])]
public class WaltzCard : Card
{
	public override string Name() => "Waltz";

	public override CardData GetData(State state) => new() { cost = upgrade == Upgrade.A ? 0 : 1, flippable = true };

	public override List<CardAction> GetActions(State s, Combat c) =>
	[
		new AMove { dir = upgrade == Upgrade.B ? 3 : 2, targetPlayer = true },
		new AStatus { status = Status.evade, statusAmount = upgrade == Upgrade.B ? 2 : 1, targetPlayer = true }
	];
}
