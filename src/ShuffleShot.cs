/*
 * Defines a card that shuffles the hand and then attacks, with a base damage of 2 passed to
 * GetDmg, raised to 3 by either upgrade. Upgrade B also drops the cost from 1 to 0 but makes the
 * card exhaust, while the other versions do not exhaust.
 */
using System.Collections.Generic;
using System;

[CardMeta(rarity = Rarity.common, upgradesTo = [Upgrade.A, Upgrade.B], deck = Deck.hacker)]
public class ShuffleShot : Card
{
	public override string Name()
		=> "Shuffle Shot";

	public override CardData GetData(State state)
		=> new CardData
		{
			cost = upgrade switch
			{
				Upgrade.None => 1,
				Upgrade.A => 1,
				Upgrade.B => 0,
				_ => throw new ArgumentOutOfRangeException()
			},
			art = Spr.cards_Desktop,
			exhaust = upgrade switch
			{
				Upgrade.None => false,
				Upgrade.A => false,
				Upgrade.B => true,
				_ => throw new ArgumentOutOfRangeException()
			}
		};

	public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
	{
		Upgrade.None => [new AShuffleHand(), new AAttack { damage = GetDmg(s, 2) }],
		Upgrade.A => [new AShuffleHand(), new AAttack { damage = GetDmg(s, 3) }],
		Upgrade.B => [new AShuffleHand(), new AAttack { damage = GetDmg(s, 3) }],
		_ => throw new ArgumentOutOfRangeException()
	};
}
