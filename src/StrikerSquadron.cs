using System.Collections.Generic;

/// <summary>
/// Launches a pair of attack drones, in front of the missile bay and one column to its right. A
/// costs one less, B launches upgraded drones.
/// </summary>
[CardMeta(deck = Deck.goat, rarity = Rarity.uncommon, upgradesTo = [Upgrade.A, Upgrade.B])]
public class StrikerSquadron : Card
{
	public override string Name() => "Striker Squadron";

	public override CardData GetData(State state) => new() { cost = upgrade == Upgrade.A ? 1 : 2 };

	public override List<CardAction> GetActions(State s, Combat c)
	{
		bool upgraded = upgrade == Upgrade.B;
		return
		[
			new ASpawn { thing = new AttackDrone { upgraded = upgraded } },
			new ASpawn { thing = new AttackDrone { upgraded = upgraded }, offset = 1, omitFromTooltips = true }
		];
	}
}
