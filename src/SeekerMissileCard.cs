using System.Collections.Generic;

/// <summary>
/// Soggins's seeker missiles: launches a seeker missile, which homes in on the enemy ship. A is
/// free, B launches a second one beside it.
/// </summary>
[CardMeta(deck = Deck.soggins, rarity = Rarity.common, upgradesTo = [Upgrade.A, Upgrade.B])]
public class SeekerMissileCard : Card
{
	public override string Name() => "Seeker Missile";

	public override CardData GetData(State state) => new() { cost = upgrade == Upgrade.A ? 0 : 1 };

	public override List<CardAction> GetActions(State s, Combat c)
	{
		List<CardAction> list = [new ASpawn { thing = new Missile { missileType = MissileType.seeker } }];
		if (upgrade == Upgrade.B)
		{
			list.Add(new ASpawn { thing = new Missile { missileType = MissileType.seeker }, offset = 1, omitFromTooltips = true });
		}
		return list;
	}
}
