/*
 * Defines a one-cost card that reorders the hand and adds shielding. The base and A upgrades
 * reverse the hand and give 2 or 3 tempShield. Upgrade B shuffles the hand instead and gives 2
 * shield rather than tempShield.
 */
using System.Collections.Generic;
using System;

[CardMeta(rarity = Rarity.common, upgradesTo = [Upgrade.A, Upgrade.B], deck = Deck.hacker)]
public class RerollCard : Card
{
	public override string Name()
		=> "Reroll";

	public override CardData GetData(State state)
		=> new CardData {cost = 1, art = Spr.cards_Desktop};

	public override List<CardAction> GetActions(State s, Combat c) 
		=> upgrade switch
		{
			Upgrade.None => [new AReverseHand(), new AStatus{targetPlayer = true, status = Status.tempShield, statusAmount = 2}],
			Upgrade.A => [new AReverseHand(), new AStatus{targetPlayer = true, status = Status.tempShield, statusAmount = 3}],
			Upgrade.B => [new AShuffleHand(), new AStatus{targetPlayer = true, status = Status.shield, statusAmount = 2}],
			_ => throw new ArgumentOutOfRangeException()
		};
}
