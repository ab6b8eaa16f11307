/*
 * A colorless droneShift card marked dontOffer. A drops the cost to 0 with 1 droneShift. B also
 * costs 0 but exhausts and grants 2 droneShift.
 */
using System.Collections.Generic;

namespace CobaltCore;

[CardMeta(dontOffer = true, rarity = Rarity.common, upgradesTo = new[] { Upgrade.A, Upgrade.B }, deck = Deck.colorless)]
public class DroneshiftColorless : Card
{
	public override string Name()
		=> "Basic Shift";

	// It reuses the Dodge art sprite and differs from DodgeColorless visually only by tint. Only B
	// sets exhaust.
	public override CardData GetData(State state)
		=> new CardData
		{
			cost = upgrade switch
			{
				Upgrade.None => 1,
				Upgrade.A => 0,
				Upgrade.B => 0,
			},
			artTint = "59f790",
			art = Spr.cards_Dodge,
			exhaust = upgrade switch
			{
				Upgrade.None => false,
				Upgrade.A => false,
				Upgrade.B => true,
			}
		};

	public override List<CardAction> GetActions(State s, Combat c)
		=> upgrade switch
		{
			Upgrade.None => new()
			{
				new AStatus
				{
					status = Status.droneShift,
					statusAmount = 1,
					targetPlayer = true
				}
			},
			Upgrade.A => new()
			{
				new AStatus
				{
					status = Status.droneShift,
					statusAmount = 1,
					targetPlayer = true
				}
			},
			Upgrade.B => new()
			{
				new AStatus
				{
					// B doubles the droneShift granted, from 1 to 2.
					status = Status.droneShift,
					statusAmount = 2,
					targetPlayer = true
				}
			},
		};
}
