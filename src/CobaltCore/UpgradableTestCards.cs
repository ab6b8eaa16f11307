/*
 * Defines two shard-deck cards. Mining Drill is a floppable zero-cost card whose flipped flag
 * picks one of two halves of a single action list. Unflipped, it attacks and gains shard; flipped,
 * it makes one attack. A raises damage, while B raises the shard gain and drops the flipped
 * attack's shardcost. Medusa Field runs an AMedusaField action, then gives the player 1 shield,
 * and its upgrades change only cost and retain.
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
using static CobaltCore.IndestructibleDroneCard;

namespace CobaltCore
{
    [CardMeta(deck = Deck.shard, upgradesTo = new[] { Upgrade.A, Upgrade.B }, rarity = Rarity.common)]
    public class MiningDrillCard : Card
	{
        public override string Name() => "Mining Drill";
		// The art switches with flipped, so the card face follows whichever half is enabled.
		public override CardData GetData(State state) => new()
		{
			cost = 0,
			floppable = true,
			art = flipped ? Spr.cards_Dodge : Spr.cards_TestCardV2,
			artTint = "ffffff"
        };

		// Actions are never removed, only disabled. The first two are disabled when flipped, the
		// last when not flipped, and ADummyAction separates the halves. For example, None
		// unflipped enables a GetDmg(s, 0) attack and +1 shard, and disables the shardcost-1
		// attack.
		public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
		{
			Upgrade.None =>
				[
					new AAttack() { damage = GetDmg(s, 0), disabled = flipped },
					new AStatus() { status = Status.shard, targetPlayer = true, statusAmount = 1, disabled = flipped },
					new ADummyAction(),
                    new AAttack() { damage = GetDmg(s, 1), shardcost = 1, disabled = !flipped },
                ],
            Upgrade.A =>
                [
                    new AAttack() { damage = GetDmg(s, 1), disabled = flipped },
                    new AStatus() { status = Status.shard, targetPlayer = true, statusAmount = 1, disabled = flipped },
                    new ADummyAction(),
                    new AAttack() { damage = GetDmg(s, 2), shardcost = 1, disabled = !flipped },
                ],
            Upgrade.B =>
                [
                    new AAttack() { damage = GetDmg(s, 0), disabled = flipped },
                    new AStatus() { status = Status.shard, targetPlayer = true, statusAmount = 2, disabled = flipped },
                    new ADummyAction(),
                    new AAttack() { damage = GetDmg(s, 1), disabled = !flipped },
                ],
		};
	}

	[CardMeta(deck = Deck.shard, rarity = Rarity.rare, extraGlossary = ["midrow.asteroidShard"], upgradesTo = new[] { Upgrade.A, Upgrade.B })]
	public class MedusaField : Card
	{
        public override string Name() => "Medusa Field";
		public override CardData GetData(State state) => new()
		{
			cost = upgrade switch
			{
				Upgrade.None => 1,
				Upgrade.A => 0,
				Upgrade.B => 1,
			},
			retain = upgrade switch
			{
				Upgrade.None => false,
				Upgrade.A => false,
				Upgrade.B => true,
			}
		};
		// The list is the same at every upgrade. A lowers cost to 0, and B adds retain.
		public override List<CardAction> GetActions(State s, Combat c) => [new AMedusaField(), new AStatus(){status =Status.shield,statusAmount = 1,targetPlayer = true}];
	}
}
