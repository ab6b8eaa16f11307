/*
 * Defines a rare shard-deck card that heals the player and puts one ShardCard into hand. None and
 * A are single use and set temporaryOverride false on the added card. A also costs 0 and heals 5
 * instead of 2. B costs 1, exhausts instead of being single use, and adds a ShardCard without that
 * override.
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
	public class PerfectSpecimen : Card
	{
        public override string Name() => "Perfect Specimen";
		// The description uses the B text for B, which leaves out "non-temp". Other levels get the
		// general text with 5 for A and 2 for None, matching the healAmount values in GetActions.
		public override CardData GetData(State state) => new()
		{
			cost = upgrade switch
			{
				Upgrade.None => 1,
				Upgrade.A => 0,
				Upgrade.B => 1,
			},
			singleUse = upgrade switch
			{
				Upgrade.None => true,
				Upgrade.A => true,
				Upgrade.B => false,
			},
			exhaust = upgrade switch
			{
				Upgrade.None => false,
				Upgrade.A => false,
				Upgrade.B => true,
			},
			art = Spr.cards_PerfectSpecimen,
			description = upgrade == Upgrade.B ? Loc.T("card.PerfectSpecimen.desc.B", "<c=healing>Heal {0}</c>. Gain a <c=card>Crystal Shard</c>.", 2) : Loc.T("card.PerfectSpecimen.desc", "<c=healing>Heal {0}</c>. Gain a non-temp <c=card>Crystal Shard</c>.", upgrade == Upgrade.A ? 5 : 2)
		};
		// Each level adds exactly one card to hand. A new ShardCard instance is made every time
		// the list is built.
		public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
		{
			Upgrade.None =>
				[
                    new AHeal() { targetPlayer = true, healAmount = 2 },
                    new AAddCard()
                    {
                        card = new ShardCard { temporaryOverride = false },
                        destination = CardDestination.Hand,
                        amount = 1
                    },
                ],
			Upgrade.A =>
				[
                    new AHeal() { targetPlayer = true, healAmount = 5 },
                    new AAddCard()
                    {
                        card = new ShardCard { temporaryOverride = false },
                        destination = CardDestination.Hand,
                        amount = 1
                    },
                ],
			Upgrade.B =>
                [
                    new AHeal() { targetPlayer = true, healAmount = 2 },
                    new AAddCard()
                    {
                        card = new ShardCard { },
                        destination = CardDestination.Hand,
                        amount = 1
                    },
                ],
		};
	}
}
