/*
 * Defines an exhausting card that gives the enemy powerdrive and then queues AStunShip. It costs 1
 * at base and 0 when upgraded.
 */
using System.Collections.Generic;

namespace CobaltCore;

[CardMeta(rarity = Rarity.uncommon, deck = Deck.hacker, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class Enrage : Card
{
	public override string Name() => "Enrage";

	public override CardData GetData(State state)
		=> new()
		{
			cost = upgrade switch
			{
				Upgrade.None => 1,
				Upgrade.A => 0,
				Upgrade.B => 0
			},
			exhaust = true,
		};
	
	// A differs from the base only in cost. B also draws one card and gains one energy before
	// giving the enemy two powerdrive instead of one.
	public override List<CardAction> GetActions(State s, Combat c)
		=> upgrade switch
		{
			Upgrade.None =>
			[
				new AStatus { targetPlayer = false, status = Status.powerdrive, statusAmount = 1 },
				new AStunShip()
			],
			Upgrade.A =>
			[
				new AStatus { targetPlayer = false, status = Status.powerdrive, statusAmount = 1 },
				new AStunShip()
			],
			Upgrade.B =>
			[
				new ADrawCard { count = 1 },
				new AEnergy { changeAmount = 1 },
				new AStatus { targetPlayer = false, status = Status.powerdrive, statusAmount = 2 },
				new AStunShip()
			]
		};
}
