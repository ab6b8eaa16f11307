/*
 * Defines a zero-cost infinite card that discards two cards and then attacks. The base damage
 * passed to GetDmg is 1, or 2 with upgrade A. Upgrade B keeps 1 damage but also gives the player
 * one tempShield.
 */
using System.Collections.Generic;
using System;

[CardMeta(rarity = Rarity.common, upgradesTo = [Upgrade.A, Upgrade.B], deck = Deck.hacker)]
public class DiceRoll : Card
{
	public override string Name()
		=> "Dice Roll";

	public override CardData GetData(State state)
		=> new CardData
		{
			cost = 0,
			infinite = true,
			art = Spr.cards_Terminal
		};

	public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
	{
		Upgrade.None => [new ADiscard() { count = 2 }, new AAttack { damage = GetDmg(s, 1) }],
		Upgrade.A => [new ADiscard() { count = 2 }, new AAttack { damage = GetDmg(s, 2) }],
		Upgrade.B => [new ADiscard() { count = 2 }, new AAttack { damage = GetDmg(s, 1) }, new AStatus { targetPlayer = true, status = Status.tempShield, statusAmount = 1 }],
		_ => throw new ArgumentOutOfRangeException()
	};
}
