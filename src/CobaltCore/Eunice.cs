/*
 * Defines unreleased cards for several decks, each choosing its cost, text and actions by upgrade
 * level and throwing on any other level. MissingShieldAttack deals damage equal to the gap between
 * shield capacity and current shield. ShieldMomentumAlt keeps a per-card counter that grows with
 * each play and resets when combat ends. OverflowingPowerAlt uses its flipped state to decide
 * which half of its actions is enabled. The remaining cards build fixed lists of status changes,
 * draws, or card and artifact offerings.
 */
using System.Collections.Generic;

namespace CobaltCore;

[CardMeta(deck = Deck.eunice, rarity = Rarity.uncommon, upgradesTo = new Upgrade[] {Upgrade.A, Upgrade.B}, unreleased = true, dontLoc = true)]
public class MissingShieldAttack : Card
{
	public override string Name() => "Who Needs Shields";

	// In combat the damage shown goes through the same GetDmg and GetMissingShield calls as the
	// attack, so the text and the effect agree; outside combat the text leaves out the number.
	public override CardData GetData(State state)
		=> new()
		{
			cost = upgrade switch
			{
				Upgrade.None => 2,
				Upgrade.A => 1,
				Upgrade.B => 2,
				_ => throw new System.Exception()
			},
			art = Spr.cards_DrakeTech,
			description = upgrade switch
			{
				Upgrade.None => state.route is Combat ? $"Attack.\nDmg = your missing <c=status>shield</c> (<c=hurt>{GetDmg(state, GetMissingShield(state))}</c>)." : $"Attack.\nDmg = your missing <c=status>shield</c>.",
				Upgrade.A => state.route is Combat ? $"Attack.\nDmg = your missing <c=status>shield</c> (<c=hurt>{GetDmg(state, GetMissingShield(state))}</c>)." : $"Attack.\nDmg = your missing <c=status>shield</c>.",
				Upgrade.B => state.route is Combat ? $"Gain 1 <c=status>shield capacity</c>. Attack.\nDmg = your missing <c=status>shield</c> (<c=hurt>{GetDmg(state, GetMissingShield(state))}</c>).": $"Gain 1 <c=status>shield capacity</c>. Attack.\nDmg = your missing <c=status>shield</c>.",
				_ => throw new System.Exception()
			},
			exhaust = upgrade switch
			{
				Upgrade.None => false,
				Upgrade.A => false,
				Upgrade.B => true,
				_ => throw new System.Exception()
			},
		};
	// Damage is shield capacity minus current shield, and B also counts the capacity its first
	// action adds. Example: with capacity 4 and shield 1, None and A give 3 and B gives 4.
	private int GetMissingShield(State s)
	{
		int max = s.ship.GetMaxShield() + (upgrade == Upgrade.B ? 1 : 0);
		int current = s.ship.Get(Status.shield);
		return max - current;

	}
	
	// Only None and A build the attack directly; B first raises shield capacity by 1 and then
	// queues AHelpDrakeShieldAttack.
	public override List<CardAction> GetActions(State s, Combat c)
		=> upgrade switch
		{
			Upgrade.None => [
				new AAttack
				{
					damage = GetDmg(s, GetMissingShield(s))
				},
			],
			Upgrade.A => [
				new AAttack
				{
					damage = GetDmg(s, GetMissingShield(s))
				},
			],
			Upgrade.B => [
				new AStatus
				{
					statusAmount = 1,
					targetPlayer = true,
					status = Status.maxShield
				},
				new AHelpDrakeShieldAttack()
			],
			_ => throw new System.Exception()
		};
}


[CardMeta(deck = Deck.dizzy, rarity = Rarity.uncommon, upgradesTo = new Upgrade[] { Upgrade.A, Upgrade.B }, unreleased = true, dontLoc = true)]
public class ShieldMomentumAlt : Card
{
    public override string Name() => "Shield Momentum Alt";

	// Per-card counter for the temp shield granted; it starts at 1, and the description and
	// actions both read it.
	public int value = 1;

    public override CardData GetData(State state)
		=> new()
		{
			cost = 0,
			description = upgrade switch
			{
				Upgrade.None => $"Gain <c=keyword>{value}</c> <c=status>temp shield</c>. +1 for every time played this combat.",
				Upgrade.A => $"Draw 1. Gain <c=keyword>{value}</c> <c=status>temp shield</c>. +1 for every time played this combat.",
				Upgrade.B => $"Gain <c=keyword>{value}</c> <c=status>temp shield</c>. +2 for every time played this combat.",
				_ => throw new System.Exception()
			}
		};

	// Resetting to 1 here keeps the growth from carrying into the next combat.
	public override void OnExitCombat(State s, Combat c) => value = 1;
	// Raises the counter after each play, by 1, or by 2 on B, so successive plays of a B card in
	// one combat read 1, 3, then 5.
	public override void AfterWasPlayed(State state, Combat c)
	{
		value += 1;
		if(upgrade == Upgrade.B)
		{
			value += 1;
		}
	}

	// Every level gives the player temp shield equal to value; A also draws one card before that.
	public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
		{
			Upgrade.None => new List<CardAction>
			{
				new AStatus{
					status = Status.tempShield,
					statusAmount = value,
					targetPlayer = true
				},
			},
			Upgrade.A => new List<CardAction>
			{
				new ADrawCard{ count = 1 },
				new AStatus{
					status = Status.tempShield,
					statusAmount = value,
					targetPlayer = true
				},
			},
			Upgrade.B => new List<CardAction>
			{
				new AStatus{
					status = Status.tempShield,
					statusAmount = value,
					targetPlayer = true
				},
			},
			_ => throw new System.Exception()
		};
}

[CardMeta(deck = Deck.eunice, rarity = Rarity.uncommon, unreleased = true, dontLoc = true, upgradesTo = new Upgrade[] { Upgrade.A, Upgrade.B })]
public class SelfControl : Card
{
	public override string Name() => "Self Control";

	// Cost and art are the same at every level; only the draw count and the heat removed change
	// with the upgrade.
	public override CardData GetData(State state)
		=> new()
		{
			cost = 1,
			art = Spr.cards_HeatSink,
			artTint = "3377ff"
		};

	// Each level draws first and then lowers the player's heat: None draws 2 and removes 1 heat, A
	// draws 3, and B removes 2 heat.
	public override List<CardAction> GetActions(State s, Combat c)
		=> upgrade switch
		{
			Upgrade.None => [
				new ADrawCard { count = 2 },
				new AStatus
				{
					targetPlayer = true,
					status = Status.heat,
					statusAmount = -1
				}

			],
			Upgrade.A => [
				new ADrawCard { count = 3 },
				new AStatus
				{
					targetPlayer = true,
					status = Status.heat,
					statusAmount = -1
				}

			],
			Upgrade.B => [
				new ADrawCard { count = 2 },
				new AStatus
				{
					targetPlayer = true,
					status = Status.heat,
					statusAmount = -2
				}

			],
			_ => throw new System.Exception()
		};
}


[CardMeta(deck = Deck.colorless, unreleased = true, dontLoc = true, rarity = Rarity.rare)]
public class GenesisDevice : Card
{
	public override string Name() => "Genesis Device";

	public override CardData GetData(State state)
		=> new()
		{
			cost = upgrade switch
			{
				Upgrade.None => 3,
				Upgrade.A => 0,
				Upgrade.B => 2,
				_ => throw new System.Exception()
			},
			singleUse = true,
			artTint = "ffffff"
		};
	/// <summary>
	/// Builds one artifact offering limited to the common pool, with 2, 3 or 4 choices for None, A
	/// and B; cost is 3, 0 and 2 in the same order.
	/// </summary>
	public override List<CardAction> GetActions(State s, Combat c)
	{
		var list = new List<CardAction>();

		AArtifactOffering offering = upgrade switch
			{
				Upgrade.None => new AArtifactOffering{ amount = 2, limitPools = new List<ArtifactPool>() {ArtifactPool.Common}},
				Upgrade.A => new AArtifactOffering{ amount = 3, limitPools = new List<ArtifactPool>() {ArtifactPool.Common}},
				Upgrade.B => new AArtifactOffering{ amount = 4, limitPools = new List<ArtifactPool>() {ArtifactPool.Common}},
				_ => throw new System.Exception()
			};
		list.Add(offering);
		return list;
	}

	
}

[CardMeta(deck = Deck.test, rarity = Rarity.rare, unreleased = true, dontLoc = true)]
public class SiegeMode : Card
{
    public override string Name() => "Siege Mode";

    public override CardData GetData(State state)
	=> new()
	{
		cost = 1
	};
	
	/// <summary>
	/// This has no upgrade switch, so every level gives the player 2 lockdown and then 2 overdrive.
	/// </summary>
	public override List<CardAction> GetActions(State s, Combat c) => new()
	{
		new AStatus { status = Status.lockdown, statusAmount = 2, targetPlayer = true },
		new AStatus { status = Status.overdrive, statusAmount = 2, targetPlayer = true },
	};
}


[CardMeta(deck = Deck.colorless, unreleased = true, dontLoc = true, rarity = Rarity.common, upgradesTo = new Upgrade[] { Upgrade.A, Upgrade.B })]
public class ColorlessPeriSummonNoDesc : Card
{
	public override string Name() => "Peri.EXE";

	// Exhausts at every level; A costs 0 and the other levels cost 1.
	public override CardData GetData(State state)
		=> new()
		{
			cost = upgrade switch
			{
				Upgrade.None => 1,
				Upgrade.A => 0,
				Upgrade.B => 1,
				_ => throw new System.Exception()
			},
			exhaust = true,
			art = Spr.cards_peri,
			artTint = "c54ff5"
		};
	// Each level offers temporary, unskippable in-combat Peri cards with discount -1, followed by
	// an ACardOfferingDummyHelper with matching settings and 2 cards. A adds the summonPeri
	// dialogue selector; B adds it as well and offers 3 cards instead of 2.
	public override List<CardAction> GetActions(State s, Combat c)
		=> upgrade switch
		{
			Upgrade.None => [
				new ACardOffering
				{
					amount = 2,
					limitDeck = Deck.peri,
					makeAllCardsTemporary = true,
					overrideUpgradeChances = false,
					canSkip = false,
					inCombat = true,
					discount = -1,
				},
				new ACardOfferingDummyHelper
				{
					amount = 2,
					limitDeck = Deck.peri,
					makeAllCardsTemporary = true,
					overrideUpgradeChances = false,
					canSkip = false,
					inCombat = true,
					discount = -1,
				},
			],
			Upgrade.A => [
				new ACardOffering
				{
					amount = 2,
					limitDeck = Deck.peri,
					makeAllCardsTemporary = true,
					overrideUpgradeChances = false,
					canSkip = false,
					inCombat = true,
					discount = -1,
					dialogueSelector = ".summonPeri",
				},
				new ACardOfferingDummyHelper
				{
					amount = 2,
					limitDeck = Deck.peri,
					makeAllCardsTemporary = true,
					overrideUpgradeChances = false,
					canSkip = false,
					inCombat = true,
					discount = -1,
				},
			],
			Upgrade.B => [
				new ACardOffering
				{
					amount = 3,
					limitDeck = Deck.peri,
					makeAllCardsTemporary = true,
					overrideUpgradeChances = false,
					canSkip = false,
					inCombat = true,
					discount = -1,
					dialogueSelector = ".summonPeri",
				},
				new ACardOfferingDummyHelper
				{
					amount = 2,
					limitDeck = Deck.peri,
					makeAllCardsTemporary = true,
					overrideUpgradeChances = false,
					canSkip = false,
					inCombat = true,
					discount = -1,
				},
			],
			_ => throw new System.Exception()
		};
}

[CardMeta(deck = Deck.shard, rarity = Rarity.rare, upgradesTo = new Upgrade[] { Upgrade.A, Upgrade.B }, dontLoc = true, unreleased = true)]
public class OverflowingPowerAlt : Card
{
	public override string Name() => "Overflowing Power Alt";

	// flipped chooses the art; A costs 0, and only B sets recycle.
	public override CardData GetData(State state)
		=> new()
		{
			cost = upgrade switch
			{
				Upgrade.None => 1,
				Upgrade.A => 0,
				Upgrade.B => 1,
				_ => throw new System.Exception()
			},
			floppable = true,
			art = flipped ? Spr.cards_OverflowingPowerAlt_Flipped : Spr.cards_OverflowingPowerAlt,
			artTint = "ffffff",
			recycle = upgrade switch
			{
				Upgrade.None => false,
				Upgrade.A => false,
				Upgrade.B => true,
				_ => throw new System.Exception()
			}
		};
	// All three levels build the same list, and flipped decides which half is enabled. Unflipped,
	// the first two actions raise max shard and shard by 1 each; flipped, the last action grants 1
	// powerdrive for a shard cost of 4. ADummyAction sits between the two halves.
	public override List<CardAction> GetActions(State s, Combat c)
		=> upgrade switch
		{
			Upgrade.None => [
				new AStatus
				{
					status = Status.maxShard,
					statusAmount = 1,
					targetPlayer = true,
					disabled = flipped
				},
				new AStatus
				{
					status = Status.shard,
					statusAmount = 1,
					targetPlayer = true,
					disabled = flipped
				},
				new ADummyAction(),
				new AStatus
				{
					status = Status.powerdrive,
					statusAmount = 1,
					targetPlayer = true,
					shardcost = 4,
					disabled = !flipped
				},
			],
			Upgrade.A => [
				new AStatus
				{
					status = Status.maxShard,
					statusAmount = 1,
					targetPlayer = true,
					disabled = flipped
				},
				new AStatus
				{
					status = Status.shard,
					statusAmount = 1,
					targetPlayer = true,
					disabled = flipped
				},
				new ADummyAction(),
				new AStatus
				{
					status = Status.powerdrive,
					statusAmount = 1,
					targetPlayer = true,
					shardcost = 4,
					disabled = !flipped
				},
			],
			Upgrade.B => [
				new AStatus
				{
					status = Status.maxShard,
					statusAmount = 1,
					targetPlayer = true,
					disabled = flipped
				},
				new AStatus
				{
					status = Status.shard,
					statusAmount = 1,
					targetPlayer = true,
					disabled = flipped
				},
				new ADummyAction(),
				new AStatus
				{
					status = Status.powerdrive,
					statusAmount = 1,
					targetPlayer = true,
					shardcost = 4,
					disabled = !flipped
				},
			],
			_ => throw new System.Exception()
		};
}
