/*
 * Defines an exhausting card that gives the player two boost. Upgrade A lowers the cost from 2 to
 * 1. Upgrade B keeps cost 2 but also draws two cards.
 */
using System.Collections.Generic;
using System;

[CardMeta(rarity = Rarity.rare, upgradesTo = [Upgrade.A, Upgrade.B], deck = Deck.hacker)]
public class Overclock : Card
{
	public override string Name()
		=> "Overclock";

	public override CardData GetData(State state)
		=> new CardData
		{
			cost = upgrade switch
			{
				Upgrade.None => 2,
				Upgrade.A => 1,
				Upgrade.B => 2,
				_ => throw new ArgumentOutOfRangeException()
			},
			exhaust = true,
			art = Spr.cards_Overclock
		};

	/// <summary>
	/// Each list runs in order, so the boost is applied before any draw.
	/// </summary>
	public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
	{
		Upgrade.None => [new AStatus { status = Status.boost, statusAmount = 2, targetPlayer = true }],
		Upgrade.A => [new AStatus { status = Status.boost, statusAmount = 2, targetPlayer = true }],
		Upgrade.B => [new AStatus { status = Status.boost, statusAmount = 2, targetPlayer = true }, new ADrawCard { count = 2 }],
		_ => throw new ArgumentOutOfRangeException()
	};
}
