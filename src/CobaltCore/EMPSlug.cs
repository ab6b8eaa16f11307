/*
 * Defines a two-cost eunice-deck attack that stuns the enemy and adds heat to the player. Upgrades
 * raise the damage from 3 to 4 (A) or 5 (B), and B also raises the heat to 2.
 */
using System.Collections.Generic;

namespace CobaltCore;

[CardMeta(rarity = Rarity.common, deck = Deck.eunice, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class EMPSlug : Card
{
	public override string Name() => "EMP Slug";

	public override CardData GetData(State state)
		=> new() { cost = 2, art = Spr.cards_DrakeCannon };

	// Damage goes through GetDmg, so the base numbers here are adjusted by whatever modifiers it
	// applies before the attack is queued.
	public override List<CardAction> GetActions(State s, Combat c)
        => upgrade switch
		{
			Upgrade.None =>
            [
                new AAttack { damage = GetDmg(s, 3), stunEnemy = true },
                new AStatus { targetPlayer = true, status = Status.heat, statusAmount = 1 }
            ],
			Upgrade.A =>
            [
                new AAttack { damage = GetDmg(s, 4), stunEnemy = true },
                new AStatus { targetPlayer = true, status = Status.heat, statusAmount = 1 }
            ],
			Upgrade.B =>
            [
                new AAttack { damage = GetDmg(s, 5), stunEnemy = true },
                new AStatus { targetPlayer = true, status = Status.heat, statusAmount = 2 }
            ]
		};
}
