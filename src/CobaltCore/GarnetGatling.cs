/*
 * Defines a cost-1, exhausting shard-deck card that fires three fast attacks at the enemy, the
 * last of which also stuns. Upgrades move shardcosts and damage. None puts shardcost 1 on the
 * second and third shots. A leaves only the third at shardcost 1. B keeps the second at 1 but
 * makes the third a base-3 shot at shardcost 2.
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
	[CardMeta(deck = Deck.shard, rarity = Rarity.common, upgradesTo = new[] { Upgrade.A, Upgrade.B }, unreleased = true)]
	public class GarnetGatling : Card
	{
        public override string Name() => "Garnet Gatling";
		public override CardData GetData(State state) => new()
		{
			cost = 1,
			exhaust = true,
			art = Spr.cards_GarnetGatling,
        };

		// GetDmg is called separately for each shot, with base 1, or base 3 for B's last shot. The
		// first shot never has a shardcost at any level.
		public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
		{
			Upgrade.None =>
				[
					new AAttack() { damage = GetDmg(s, 1), targetPlayer = false, fast = true },
                    new AAttack() { damage = GetDmg(s, 1), targetPlayer = false, fast = true, shardcost = 1 },
                    new AAttack() { damage = GetDmg(s, 1), targetPlayer = false, fast = true, stunEnemy = true, shardcost = 1 },
                   
				],
            Upgrade.A =>
                [
                    new AAttack() { damage = GetDmg(s, 1), targetPlayer = false, fast = true },
                    new AAttack() { damage = GetDmg(s, 1), targetPlayer = false, fast = true },
                    new AAttack() { damage = GetDmg(s, 1), targetPlayer = false, fast = true, stunEnemy = true, shardcost = 1 },

                ],
            Upgrade.B =>
                [
                    new AAttack() { damage = GetDmg(s, 1), targetPlayer = false, fast = true },
                    new AAttack() { damage = GetDmg(s, 1), targetPlayer = false, fast = true, shardcost = 1 },
                   new AAttack() { damage = GetDmg(s, 3), targetPlayer = false, fast = true, stunEnemy = true, shardcost = 2 },

                ],
		};
	}
}
