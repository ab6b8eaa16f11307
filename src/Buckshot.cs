using System.Collections.Generic;

/// <summary>
/// Tooth's card: a spread of fast 1-damage shots, four of them. A costs one less, B fires five.
/// Only the first shot shows in tooltips.
/// </summary>
[CardMeta(deck = Deck.tooth, rarity = Rarity.common, upgradesTo = [Upgrade.A, Upgrade.B])]
public class Buckshot : Card
{
	public override string Name() => "Buckshot";

	public override CardData GetData(State state) => new() { cost = upgrade == Upgrade.A ? 1 : 2 };

	public override List<CardAction> GetActions(State s, Combat c)
	{
		List<CardAction> shots = new();
		for (int i = 0; i < (upgrade == Upgrade.B ? 5 : 4); i++)
		{
			shots.Add(new AAttack { damage = GetDmg(s, 1), fast = true, omitFromTooltips = i > 0 });
		}
		return shots;
	}
}
