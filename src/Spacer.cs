/*
 * Defines a zero-cost card that is retained and exhausts, drawing one card when played. Upgrade A
 * adds one tempShield. Upgrade B moves the player one step in the negative direction after the
 * draw.
 */
using System;
using System.Collections.Generic;

[CardMeta(rarity = Rarity.uncommon, upgradesTo = [Upgrade.A, Upgrade.B], deck = Deck.hacker)]
public class Spacer : Card
{
	public override string Name()
		=> "Spacer";

	public override CardData GetData(State state) => new CardData
	{
		cost = 0,
		exhaust = true,
		retain = true,
		art = Spr.cards_Desktop
	};

	public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
	{
		Upgrade.None => [new ADrawCard { count = 1 }],
		Upgrade.A => [new ADrawCard { count = 1 }, new AStatus {status = Status.tempShield, statusAmount = 1, targetPlayer = true}],
		Upgrade.B => [new ADrawCard { count = 1 }, new AMove { dir = (-1), targetPlayer = true }],
		_ => throw new ArgumentOutOfRangeException()
	};
}
