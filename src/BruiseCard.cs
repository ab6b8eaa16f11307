using System.Collections.Generic;

/// <summary>
/// Tooth's card: a shot that leaves the hit part weak. A hits harder, B makes the part brittle
/// instead.
/// </summary>
[CardMeta(deck = Deck.tooth, rarity = Rarity.common, upgradesTo = [Upgrade.A, Upgrade.B])]
public class BruiseCard : Card
{
	public override string Name() => "Bruise";

	public override CardData GetData(State state) => new() { cost = 1 };

	public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
	{
		Upgrade.A => [new AAttack { damage = GetDmg(s, 2), weaken = true }],
		Upgrade.B => [new AAttack { damage = GetDmg(s, 1), brittle = true }],
		_ => [new AAttack { damage = GetDmg(s, 1), weaken = true }]
	};
}
