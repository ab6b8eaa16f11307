/*
 * Defines a two-cost card made of several fast 1-damage attacks, most of which push the enemy one
 * space.
 */
using System;
using System.Collections.Generic;

namespace CobaltCore;

[CardMeta(rarity = Rarity.uncommon, deck = Deck.hacker, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class LazyBarrage : Card
{
	public override string Name() => "Lazy Barrage";

	public override CardData GetData(State state)
		=> new() { cost = 2, art = Spr.cards_ScootLeft };

	// Only the first attack appears in tooltips; the repeats set omitFromTooltips so the attack is
	// listed once. The last attack in each version has no moveEnemy, so the base pushes twice over
	// three hits and A pushes three times over four. B first moves the player's ship two spaces in
	// the negative direction, then fires the base three attacks.
	public override List<CardAction> GetActions(State s, Combat c)
		=> upgrade switch
		{
			Upgrade.None =>
			[
				new AAttack { damage = GetDmg(s, 1), fast = true, moveEnemy = 1 },
				new AAttack { damage = GetDmg(s, 1), fast = true, moveEnemy = 1, omitFromTooltips = true },
				new AAttack { damage = GetDmg(s, 1), fast = true, omitFromTooltips = true }
			],
			Upgrade.A =>
			[
				new AAttack { damage = GetDmg(s, 1), fast = true, moveEnemy = 1 },
				new AAttack { damage = GetDmg(s, 1), fast = true, moveEnemy = 1, omitFromTooltips = true },
				new AAttack { damage = GetDmg(s, 1), fast = true, moveEnemy = 1, omitFromTooltips = true },
				new AAttack { damage = GetDmg(s, 1), fast = true, omitFromTooltips = true }
			],
			Upgrade.B =>
			[
				new AMove { targetPlayer = true, dir = -2 },
				new AAttack { damage = GetDmg(s, 1), fast = true, moveEnemy = 1 },
				new AAttack { damage = GetDmg(s, 1), fast = true, moveEnemy = 1, omitFromTooltips = true },
				new AAttack { damage = GetDmg(s, 1), fast = true, omitFromTooltips = true }
			]
		};
}
