/*
 * Defines a flippable cost-1 shard card that moves the player one step and grants evade through
 * single-point AStatus actions. The upgrade sets how many evade actions run and which of them
 * carry a shardcost.
 */
using System.Collections.Generic;

[CardMeta(deck = Deck.shard, rarity = Rarity.common, upgradesTo = new []{Upgrade.A, Upgrade.B} )]
public class ZirconZip : Card
{
	public override string Name() => "Zircon Zip";

	public override CardData GetData(State state) => new CardData
	{
		cost = 1, flippable = true
	};

	// None moves 1, then has two evade actions, each with shardcost 1. A removes the shardcost
	// from the first evade. B has three evade actions, each with shardcost 1. Any other upgrade
	// throws.
	public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
	{
		Upgrade.None => new()
		{
			new AMove
			{
				targetPlayer = true,
				dir = 1
			},
			new AStatus
			{
				status = Status.evade,
				statusAmount = 1,
				targetPlayer = true,
				shardcost = 1
			},
			new AStatus
			{
				status = Status.evade,
				statusAmount = 1,
				targetPlayer = true,
				shardcost = 1
			}
		},
		Upgrade.A => new()
		{
			new AMove
			{
				targetPlayer = true,
				dir = 1
			},
			new AStatus
			{
				status = Status.evade,
				statusAmount = 1,
				targetPlayer = true,
			},
			new AStatus
			{
				status = Status.evade,
				statusAmount = 1,
				targetPlayer = true,
				shardcost = 1
			}
		},
		Upgrade.B => new()
		{
			new AMove
			{
				targetPlayer = true,
				dir = 1
			},
			new AStatus
			{
				status = Status.evade,
				statusAmount = 1,
				targetPlayer = true,
				shardcost = 1
			},
			new AStatus
			{
				status = Status.evade,
				statusAmount = 1,
				targetPlayer = true,
				shardcost = 1
			},
			new AStatus
			{
				status = Status.evade,
				statusAmount = 1,
				targetPlayer = true,
				shardcost = 1
			}
		},
		_ => throw new System.ArgumentOutOfRangeException()
	};
}
