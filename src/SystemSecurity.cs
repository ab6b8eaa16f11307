/*
 * Defines a two-cost retained card that gives the player shield and two tempShield. The base and B
 * versions give 1 shield, and upgrade A gives 2. Upgrade B alone also sets recycle.
 */
using System.Collections.Generic;
using System;

[CardMeta(rarity = Rarity.common, upgradesTo = [Upgrade.A, Upgrade.B], deck = Deck.hacker)]
public class SystemSecurity : Card
{
	public override string Name()
		=> "System Security";

	public override CardData GetData(State state)
		=> new CardData
		{
			cost = 2,
			retain = true,
			recycle = upgrade switch
			{
				Upgrade.None => false,
				Upgrade.A => false,
				Upgrade.B => true,
				_ => throw new ArgumentOutOfRangeException()
			}
		};

	/// <summary>
	/// In every branch, shield is applied before tempShield, because the lists run in order.
	/// </summary>
	public override List<CardAction> GetActions(State s, Combat c)
		=> upgrade switch
		{
			Upgrade.None => [new AStatus { targetPlayer = true, status = Status.shield, statusAmount = 1 }, new AStatus { targetPlayer = true, status = Status.tempShield, statusAmount = 2 }],
			Upgrade.A => [new AStatus { targetPlayer = true, status = Status.shield, statusAmount = 2 }, new AStatus { targetPlayer = true, status = Status.tempShield, statusAmount = 2 }],
			Upgrade.B => [new AStatus { targetPlayer = true, status = Status.shield, statusAmount = 1 }, new AStatus { targetPlayer = true, status = Status.tempShield, statusAmount = 2 }],
			_ => throw new ArgumentOutOfRangeException()
		};
}
