/*
 * Defines a cost-1 shard-deck card that removes all of the player's shard and attacks once per
 * shard removed. GetData writes the description from the live shard count, shown only in combat,
 * and from the per-hit damage. GetActions reads the same count through GetShard to size its list.
 * A stops the card exhausting, and B makes it retained and raises per-hit base damage from 2 to 3.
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
	[CardMeta(deck = Deck.shard, rarity = Rarity.common, upgradesTo = new[] { Upgrade.A, Upgrade.B }, extraGlossary = ["action.attack.name"])]
	public class Glimmershot : Card
	{
        public override string Name() => "Glimmer Shot";
		public override CardData GetData(State state)
		{
			return new CardData
			{
				cost = 1,
				exhaust = upgrade switch
                {
                    Upgrade.None => true,
                    Upgrade.A => false,
                    Upgrade.B => true,
                },
                retain = upgrade switch
                {
                    Upgrade.None => false,
                    Upgrade.A => false,
                    Upgrade.B => true,
                },
                artTint = "7ffff2",
				description = Loc.T("card.Glimmershot.desc", "Lose all <c=status>SHARD</c>.\nFor each{0}, attack for {1} dmg.", state.route is Combat ? $" (<c=redd>{GetShard(state)}</c>)" : "", GetDmg(state, upgrade == Upgrade.B ? 3 : 2))
            };
		}
           
        // Reads the player ship's shard status. Both the description and the attack count depend
        // on this value.
        public int GetShard(State s)
        {
            return s.ship.Get(Status.shard);
        }

		public override List<CardAction> GetActions(State s, Combat c)
		{
            // The removal step is built with the negated current amount so it takes shard to zero.
            // For example, 3 shard gives statusAmount -3.
            List<CardAction> list = [
                new AStatus()
				{
					targetPlayer = true,
                    status = Status.shard,
					statusAmount = s.ship.Get(Status.shard) * -1,
                },
            ];
            // The count is read while the list is built, not after the removal step takes effect.
            // So 3 shard yields three attacks, and 0 shard yields only the removal step.
            for (int i = 0; i < GetShard(s); i++)
            {
                list.Add(new AAttack
                {
                    damage = GetDmg(s, upgrade == Upgrade.B ? 3 : 2),
                    omitFromTooltips = true
                });
            }
			return list;
		}
	}
}
