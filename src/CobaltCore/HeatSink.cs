/*
 * Defines a eunice card that moves the player's ship and removes one heat. The upgrade sets the
 * cost, the move distance and whether the card is flippable.
 */
using System.Collections.Generic;

namespace CobaltCore;

[CardMeta(rarity = Rarity.common, deck = Deck.eunice, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class HeatSink : Card
{
	public override string Name() => "Heatsink";

	// Only B is flippable, and B is also the version whose move covers two spaces.
	public override CardData GetData(State state)
		=> new()
		{
			cost = upgrade switch
			{
				Upgrade.None => 1,
				Upgrade.A => 0,
				Upgrade.B => 1
			},
			art = Spr.cards_HeatSink,
			artTint = "3377ff",
			flippable = upgrade switch
			{
				Upgrade.None => false,
				Upgrade.A => false,
				Upgrade.B => true
			}
		};
	
	// dir is a signed move distance: 1 for the base and A, 2 for B. Heat drops by 1 in every
	// version.
	public override List<CardAction> GetActions(State s, Combat c)
        => upgrade switch
		{
			Upgrade.None =>
            [
                new AMove { targetPlayer = true, dir = 1 },
                new AStatus { targetPlayer = true, status = Status.heat, statusAmount = -1 }
            ],
			Upgrade.A =>
            [
                new AMove { targetPlayer = true, dir = 1 },
                new AStatus { targetPlayer = true, status = Status.heat, statusAmount = -1 }
            ],
			Upgrade.B =>
            [
                new AMove { targetPlayer = true, dir = 2 },
                new AStatus { targetPlayer = true, status = Status.heat, statusAmount = -1 }
            ]
		};
}
