/*
 * Defines a card that draws ten cards and then pays for it on the next turn through
 * drawLessNextTurn. The base version costs 1 and sets that status to 2. Upgrade A keeps cost 1 but
 * sets it to 1. Upgrade B costs 0, sets it to 1 and adds one energyLessNextTurn.
 */
using System.Collections.Generic;
using System;

[CardMeta(rarity = Rarity.common, upgradesTo = [Upgrade.A, Upgrade.B], deck = Deck.hacker)]
public class MathMaxCard : Card
{
	public override string Name()
		=> "Math.Max";

	public override CardData GetData(State state)
		=> new CardData
		{
			cost = upgrade switch {
				Upgrade.None => 1,
				Upgrade.A => 1,
				Upgrade.B => 0,
				_ => throw new System.ArgumentOutOfRangeException()
			},
			art = Spr.cards_Desktop
		};

	public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
	{
		Upgrade.None => [new ADrawCard() { count = 10 }, new AStatus() { status = Status.drawLessNextTurn,statusAmount = 2, targetPlayer = true }],
		Upgrade.A => [new ADrawCard() { count = 10 }, new AStatus() { status = Status.drawLessNextTurn,statusAmount = 1, targetPlayer = true }],
		Upgrade.B => [new ADrawCard() { count = 10 }, new AStatus() { status = Status.drawLessNextTurn,statusAmount = 1, targetPlayer = true },new AStatus() { status = Status.energyLessNextTurn,statusAmount = 1, targetPlayer = true }],
		_ => throw new ArgumentOutOfRangeException()
	};
}
