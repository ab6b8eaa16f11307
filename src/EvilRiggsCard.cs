/*
 * Defines an unreleased two-cost card for the evilriggs deck that fires two attacks at the
 * non-player side and spawns three missiles. Upgrades change only the numbers and the missile
 * type: the base uses damage 2 with normal missiles, A uses damage 3 with heavy missiles, and B
 * uses damage 2 with seeker missiles.
 */
using System.Collections.Generic;
using System;

[CardMeta(rarity = Rarity.common, unreleased = true, upgradesTo = [Upgrade.A, Upgrade.B], deck = Deck.evilriggs)]
public class EvilRiggsCard : Card
{
	public override string Name()
		=> "Missile Swarm";

	public override CardData GetData(State state)
		=> new CardData {cost = 2, art = Spr.cards_riggs, artTint = "ff9c5f"};

	/// <summary>
	/// The two attacks are listed as separate actions, so each resolves as its own hit. The three
	/// spawns use offset -1, the default offset and offset 1. Only the first spawn keeps its
	/// tooltip, because the other two set omitFromTooltips.
	/// </summary>
	public override List<CardAction> GetActions(State s, Combat c)
		=> upgrade switch
		{
			Upgrade.None =>
			[
				new AAttack { targetPlayer = false, damage = 2 },
				new AAttack { targetPlayer = false, damage = 2 },
				new ASpawn { thing = new Missile { yAnimation = 0, missileType = MissileType.normal, targetPlayer = false }, offset = -1 },
				new ASpawn { thing = new Missile { yAnimation = 0, missileType = MissileType.normal, targetPlayer = false }, omitFromTooltips = true },
				new ASpawn { thing = new Missile { yAnimation = 0, missileType = MissileType.normal, targetPlayer = false }, omitFromTooltips = true, offset = 1 }
			],
			Upgrade.A =>
			[
				new AAttack { targetPlayer = false, damage = 3 },
				new AAttack { targetPlayer = false, damage = 3 },
				new ASpawn { thing = new Missile { yAnimation = 0, missileType = MissileType.heavy, targetPlayer = false }, offset = -1 },
				new ASpawn { thing = new Missile { yAnimation = 0, missileType = MissileType.heavy, targetPlayer = false }, omitFromTooltips = true },
				new ASpawn { thing = new Missile { yAnimation = 0, missileType = MissileType.heavy, targetPlayer = false }, omitFromTooltips = true, offset = 1 }
			],
			Upgrade.B =>
			[
				new AAttack { targetPlayer = false, damage = 2 },
				new AAttack { targetPlayer = false, damage = 2 },
				new ASpawn { thing = new Missile { yAnimation = 0, missileType = MissileType.seeker, targetPlayer = false }, offset = -1 },
				new ASpawn { thing = new Missile { yAnimation = 0, missileType = MissileType.seeker, targetPlayer = false }, omitFromTooltips = true },
				new ASpawn { thing = new Missile { yAnimation = 0, missileType = MissileType.seeker, targetPlayer = false }, omitFromTooltips = true, offset = 1 }
			],
			_ => throw new ArgumentOutOfRangeException()
		};
}
