/*
 * Defines a cost-1 shard-deck card that raises the player's max shard by 1, adds 1 shard, and
 * grants powerdrive on a step that carries a shardcost. None and B list the powerdrive step first,
 * with the shard gains after it. A lists the gains first, so its +1 shard comes before the
 * shardcost step. B grants 2 powerdrive at shardcost 5 instead of 1 at shardcost 4.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using static CobaltCore.GarnetGatling;
using static CobaltCore.OverflowingPower;
using static CobaltCore.ChiselAndSledgeCard;
using static CobaltCore.Glimmershot;
using static CobaltCore.PerfectSpecimen;
using static CobaltCore.QuantumQuarryCard;
using static CobaltCore.MiningDrillCard;
using static CobaltCore.MedusaField;
using static CobaltCore.PointlessOverkill;
using static CobaltCore.UnstableCore;
using static CobaltCore.IndestructibleDroneCard;

namespace CobaltCore
{
	[CardMeta(deck = Deck.shard, rarity = Rarity.rare, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
	public class OverflowingPower : Card
	{
        public override string Name() => "Overflowing Power";
		public override CardData GetData(State state) => new()
		{
			cost = 1,
			art = Spr.cards_OverflowingPower,
        };

		// Cost and art never change with upgrade. Every difference between levels lives in this
		// list, including the order of its steps.
		public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
		{
			Upgrade.None =>
				[
					new AStatus() { status = Status.powerdrive, statusAmount = 1, targetPlayer = true, shardcost = 4 },
                    new AStatus() { status = Status.maxShard, statusAmount = 1, targetPlayer = true},
                    new AStatus() { status = Status.shard, statusAmount = 1, targetPlayer = true},
				],
            Upgrade.A =>
                [
					new AStatus() { status = Status.maxShard, statusAmount = 1, targetPlayer = true},
                    new AStatus() { status = Status.shard, statusAmount = 1, targetPlayer = true},
                    new AStatus() { status = Status.powerdrive, statusAmount = 1, targetPlayer = true, shardcost = 4 },
                ],
            Upgrade.B =>
                [
                    new AStatus() { status = Status.powerdrive, statusAmount = 2, targetPlayer = true, shardcost = 5 },
                    new AStatus() { status = Status.maxShard, statusAmount = 1, targetPlayer = true},
                     new AStatus() { status = Status.shard, statusAmount = 1, targetPlayer = true},
                ],
		};
	}
}
