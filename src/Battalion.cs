using System.Collections.Generic;

/// <summary>
/// Launches a row of three attack drones, one on each side of the missile bay and one in front of
/// it. A costs one less, B launches upgraded drones.
/// </summary>
[CardMeta(deck = Deck.goat, rarity = Rarity.rare, upgradesTo = [Upgrade.A, Upgrade.B])]
public class Battalion : Card
{
	public override string Name() => "Battalion";

	public override CardData GetData(State state) => new() { cost = upgrade == Upgrade.A ? 2 : 3, exhaust = true };

	public override List<CardAction> GetActions(State s, Combat c)
	{
		bool upgraded = upgrade == Upgrade.B;
		return
		[
			new ASpawn { thing = new AttackDrone { upgraded = upgraded }, offset = -1 },
			new ASpawn { thing = new AttackDrone { upgraded = upgraded }, omitFromTooltips = true },
			new ASpawn { thing = new AttackDrone { upgraded = upgraded }, offset = 1, omitFromTooltips = true }
		];
	}
}
