/*
 * Defines an exhausting shard-deck card that gives the player the quarry status. None costs 2 for
 * 1 quarry. A keeps cost 2 and adds 2 shard after the quarry step. B costs 3 for 2 quarry.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using static CobaltCore.GarnetGatling;
using static CobaltCore.OverflowingPower;
using static CobaltCore.ChiselAndSledgeCard;
using static CobaltCore.Glimmershot;
using static CobaltCore.BloodstoneBolt;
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
	public class QuantumQuarryCard : Card
	{
        public override string Name() => "Quantum Quarry";
		// Cost is the only field that depends on upgrade here. The art reuses the Dodge sprite
		// with a tint.
		public override CardData GetData(State state) => new()
		{
			cost = upgrade switch
			{
				Upgrade.None => 2,
				Upgrade.A => 2,
				Upgrade.B => 3,
			},
			exhaust = true,
			artTint= "7a78ff",
			art = Spr.cards_Dodge
            
        };

		// In A, the shard gain is listed after the quarry step, so quarry comes first in the list.
		public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
		{
			Upgrade.None =>
				[
					new AStatus()
					{
						targetPlayer = true,
						status = Status.quarry,
						statusAmount = 1,
                    },
				],
			Upgrade.A =>
				[
                    new AStatus()
                    {
                        targetPlayer = true,
                        status = Status.quarry,
                        statusAmount = 1,
                    },
                    new AStatus()
                    {
                        targetPlayer = true,
                        status = Status.shard,
                        statusAmount = 2,
                    },

                ],
			Upgrade.B =>
                [
                    new AStatus()
                    {
                        targetPlayer = true,
                        status = Status.quarry,
                        statusAmount = 2,
                    },
                ],
		};
	}
}
