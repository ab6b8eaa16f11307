/*
 * Defines a zero-cost, exhausting shard-deck card that grants the player overdrive in separate
 * steps, each with its own shardcost. None lists two +1 overdrive steps at shardcost 1 and 2. A
 * lowers the second step's shardcost to 1. B replaces both with a single +3 step at shardcost 3.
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
	[CardMeta(deck = Deck.shard, rarity = Rarity.rare, upgradesTo = new[] { Upgrade.A, Upgrade.B }, unreleased = true)]
	public class ChiselAndSledgeCard : Card
	{
        public override string Name() => "Chisel and Sledge";
		// Cost, exhaust and art are the same at every upgrade, so only the action list below
		// changes between levels.
		public override CardData GetData(State state) => new()
		{
			cost = 0,
            exhaust = true,
			art = Spr.cards_ChiselAndSledge,
        };

		// The switch has no default arm. An upgrade value other than None, A or B throws a
		// SwitchExpressionException when the actions are built.
		public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
		{
			Upgrade.None =>
				[
					new AStatus()
					{
						status = Status.overdrive,
						statusAmount = 1,
						targetPlayer = true,
                        shardcost = 1,
                    },
                    new AStatus()
                    {
                        status = Status.overdrive,
                        statusAmount = 1,
                        targetPlayer = true,
                        shardcost = 2,
                    },
				],
            Upgrade.A =>
                [
                     new AStatus()
                     {
                         status = Status.overdrive,
                         statusAmount = 1,
                         targetPlayer = true,
                         shardcost = 1,
                     },
                     new AStatus()
                     {
                         status = Status.overdrive,
                         statusAmount = 1,
                         targetPlayer = true,
                         shardcost = 1,
                     },
				],
            Upgrade.B =>
                [
                     new AStatus()
                     {
                         status = Status.overdrive,
                         statusAmount = 3,
                         targetPlayer = true,
                         shardcost = 3,
                     },
                ],
		};
	}
}
