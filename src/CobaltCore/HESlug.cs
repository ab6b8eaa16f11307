/*
 * Defines a one-cost eunice attack card that fires piercing shots and adds heat to the player.
 */
using System.Collections.Generic;

namespace CobaltCore;

[CardMeta(rarity = Rarity.common, deck = Deck.eunice, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class HESlug : Card
{
	public override string Name() => "Explosive Slug";

	public override CardData GetData(State state)
		=> new() { cost = 1, art = Spr.cards_DrakeCannon };

	// A raises the single shot from 2 to 3 damage. B instead fires two separate 2-damage shots,
	// each adjusted by GetDmg on its own, and costs 2 heat instead of 1.
	public override List<CardAction> GetActions(State s, Combat c)
        => upgrade switch
		{
			Upgrade.None =>
            [
                new AAttack { damage = GetDmg(s, 2), piercing = true },
                new AStatus { targetPlayer = true, status = Status.heat, statusAmount = 1 }
            ],
			Upgrade.A =>
            [
                new AAttack { damage = GetDmg(s, 3), piercing = true },
                new AStatus { targetPlayer = true, status = Status.heat, statusAmount = 1 }
            ],
			Upgrade.B =>
            [
                new AAttack { damage = GetDmg(s, 2), piercing = true },
                new AAttack { damage = GetDmg(s, 2), piercing = true },
                new AStatus { targetPlayer = true, status = Status.heat, statusAmount = 2 }
            ]
		};
}
