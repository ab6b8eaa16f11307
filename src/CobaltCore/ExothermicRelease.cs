/*
 * Defines an exhausting, blue-tinted eunice card that deals a small piercing hit and removes 3
 * heat from the player.
 */
using System.Collections.Generic;

namespace CobaltCore;

[CardMeta(rarity = Rarity.common, deck = Deck.eunice, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class ExothermicRelease : Card
{
	public override string Name() => "Exothermic Release";

	public override CardData GetData(State state)
		=> new()
		{			
			cost = upgrade switch
			{
				Upgrade.None => 1,
				Upgrade.A => 0,
				Upgrade.B => 1
			},
			art = Spr.cards_DrakeCannon,
			artTint = "3377ff",
			exhaust = true			
		};

	// The negative statusAmount lowers the player's heat by 3 in every version. A only cuts the
	// cost to 0. B raises the base damage from 1 to 3 before GetDmg adjusts it.
	public override List<CardAction> GetActions(State s, Combat c)
        => upgrade switch
		{
			Upgrade.None =>
            [
                new AAttack { damage = GetDmg(s, 1), piercing = true },
                new AStatus { targetPlayer = true, status = Status.heat, statusAmount = -3 }
            ],
			Upgrade.A =>
            [
                new AAttack { damage = GetDmg(s, 1), piercing = true },
                new AStatus { targetPlayer = true, status = Status.heat, statusAmount = -3 }
            ],
			Upgrade.B =>
            [
                new AAttack { damage = GetDmg(s, 3), piercing = true },
                new AStatus { targetPlayer = true, status = Status.heat, statusAmount = -3, }
            ]
		};
}
