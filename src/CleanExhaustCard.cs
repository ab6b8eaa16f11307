/*
 * Defines an exhausting card that gives the player one stack of cleanExhaust. Upgrade A lowers the
 * cost from 4 to 3. Upgrade B keeps cost 4 but also draws two cards after the status is applied.
 */
using System.Collections.Generic;
using System;

[CardMeta(rarity = Rarity.rare, upgradesTo = [Upgrade.A, Upgrade.B], deck = Deck.hacker)]
public class CleanExhaustCard : Card
{
	public override string Name()
		=> "Clean Exhaust";

	public override CardData GetData(State state)
		=> new CardData
		{
			cost = upgrade switch
			{
				Upgrade.None => 4,
				Upgrade.A => 3,
				Upgrade.B => 4,
				_ => throw new ArgumentOutOfRangeException()
			},
			exhaust = true
		};

	public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
	{
		Upgrade.None => [new AStatus { status = Status.cleanExhaust, statusAmount = 1, targetPlayer = true }],
		Upgrade.A => [new AStatus { status = Status.cleanExhaust, statusAmount = 1, targetPlayer = true }],
		Upgrade.B => [new AStatus { status = Status.cleanExhaust, statusAmount = 1, targetPlayer = true }, new ADrawCard { count = 2 }],
		_ => throw new ArgumentOutOfRangeException()
	};
}
