/*
 * Defines a zero-cost shard-deck card. At every upgrade level it builds the same three steps: hurt
 * the player's own ship by 1, attack for a base of 3 through GetDmg, then heal the player.
 * Upgrades change only the heal step and exhaust. A lowers the heal's shardcost from 2 to 1. B
 * raises the heal to 2 and makes the card exhaust.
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
	[CardMeta(deck = Deck.shard, rarity = Rarity.uncommon, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
	public class BloodstoneBolt : Card
	{
        public override string Name() => "Bloodstone Bolt";
		public override CardData GetData(State state)
		{
			// Cost stays 0 at every level. The exhaust switch makes B the only level that
			// exhausts.
			return new CardData
			{
				cost = 0,
                exhaust = upgrade switch
                {
                    Upgrade.None => false,
                    Upgrade.A => false,
                    Upgrade.B => true,
                },
                art = Spr.cards_BloodstoneBolt,
            };
		}

		// Every list keeps the same order: self-damage, then attack, then heal. Only the heal
		// carries a shardcost and sets canRunAfterKill; the hurt and attack steps have neither.
		public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
		{
			Upgrade.None =>
				[
					new AHurt()
					{
						// targetPlayer aims this 1 damage at the player's own ship rather than the
						// enemy, and it is listed before the attack.
						targetPlayer = true,
						hurtAmount = 1,
					},
					new AAttack()
					{
						damage = GetDmg(s, 3),
                    },
                    new AHeal()
                    {
                        targetPlayer = true,
                        healAmount = 1,
                        canRunAfterKill = true,
                        shardcost = 2
                    },
				],
			Upgrade.A =>
				[
					new AHurt()
					{
						targetPlayer = true,
						hurtAmount = 1,
					},
                    new AAttack()
                    {
                        damage = GetDmg(s, 3),
                    },
                    new AHeal()
                    {
                        targetPlayer = true,
                        healAmount = 1,
                        canRunAfterKill = true,
                        shardcost = 1
                    },
                ],
			Upgrade.B =>
                [
                    new AHurt()
                    {
                        targetPlayer = true,
                        hurtAmount = 1,
                    },
                    new AAttack()
                    {
                        damage = GetDmg(s, 3),
                    },
                    new AHeal()
                    {
                        targetPlayer = true,
                        healAmount = 2,
						canRunAfterKill = true,
                        shardcost = 2
                    },
                ],
		};
	}
}
