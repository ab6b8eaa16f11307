/*
 * Defines an uncommon hacker-deck card that gives the player an autododge status. The upgrade
 * decides the cost, whether the card exhausts, and which status is applied and how much.
 */
using System.Collections.Generic;

namespace CobaltCore;

[CardMeta(rarity = Rarity.uncommon, deck = Deck.hacker, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class BranchPrediction : Card
{
	public override string Name() => "Branch Prediction";

	public override CardData GetData(State state)
		=> new()
		{
			cost = upgrade switch
			{
				Upgrade.None => 1,
				Upgrade.A => 1,
				Upgrade.B => 2
			},
			exhaust = upgrade switch
			{
				Upgrade.None => false,
				Upgrade.A => false,
				Upgrade.B => true
			}
		};
	
	// Upgrade A only adds a second stack of the right-hand status. Upgrade B switches to the
	// left-hand autododge status, which GetData pays for with cost 2 and exhaust.
	public override List<CardAction> GetActions(State s, Combat c)
		=> upgrade switch
		{
			Upgrade.None =>
			[
				new AStatus { status = Status.autododgeRight, statusAmount = 1, targetPlayer = true }
			],
			Upgrade.A =>
			[
				new AStatus { status = Status.autododgeRight, statusAmount = 2, targetPlayer = true }
			],
			Upgrade.B =>
			[
				new AStatus { status = Status.autododgeLeft, statusAmount = 1, targetPlayer = true }
			]
		};
}
