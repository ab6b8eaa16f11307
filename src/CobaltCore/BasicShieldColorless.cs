/*
 * A colorless shield card marked dontOffer, whose cost and actions are chosen by its upgrade. A
 * lowers the cost from 1 to 0 and keeps 1 shield. B keeps cost 1 and adds 1 tempShield after the 1
 * shield.
 */
using System.Collections.Generic;

namespace CobaltCore;

[CardMeta(dontOffer = true, rarity = Rarity.common, upgradesTo = new[] { Upgrade.A, Upgrade.B }, deck = Deck.colorless)]
public class BasicShieldColorless : Card
{
	public override string Name()
		=> "Basic Block";

	// These switches have arms only for None, A and B, so any other Upgrade value throws
	// SwitchExpressionException.
	public override CardData GetData(State state)
		=> new CardData
		{
			cost = upgrade switch
			{
				Upgrade.None => 1,
				Upgrade.A => 0,
				Upgrade.B => 1,
			},
			art = Spr.cards_Shield,
			artTint = "40a4fc"
		};

	public override List<CardAction> GetActions(State s, Combat c)
		=> upgrade switch
		{
			Upgrade.None => new()
			{
				new AStatus
				{
					status = Status.shield,
					statusAmount = 1,
					targetPlayer = true
				}
			},
			Upgrade.A => new()
			{
				new AStatus
				{
					status = Status.shield,
					statusAmount = 1,
					targetPlayer = true
				}
			},
			Upgrade.B => new()
			{
				new AStatus
				{
					status = Status.shield,
					statusAmount = 1,
					targetPlayer = true
				},
				new AStatus
				{
					status = Status.tempShield,
					statusAmount = 1,
					targetPlayer = true
				}
			},
		};
}
