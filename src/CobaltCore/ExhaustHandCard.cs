/*
 * Defines a rare card that attacks and grants temp shield, both scaled by a count taken from the
 * hand, and then exhausts the whole hand. GetCardsInHand supplies that count for the hint, the
 * damage and the shield. GetActions reads the count while building its list, before the exhaust
 * action runs.
 */
using System.Collections.Generic;

namespace CobaltCore;

[CardMeta(rarity = Rarity.rare, deck = Deck.hacker, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class ExhaustHandCard : Card
{
	public override string Name() => "Total Cache Wipe";

	public override CardData GetData(State state)
		=> new()
		{
			cost = upgrade switch
			{
				Upgrade.None => 2,
				Upgrade.A => 2,
				Upgrade.B => 3
			},
			exhaust = true,
			retain = upgrade switch
			{
				Upgrade.None => false,
				Upgrade.A => false,
				Upgrade.B => true
			}
		};

	// During combat this returns the hand size minus one; on any other route it returns 0. For
	// example, with five cards in hand it returns 4.
	public int GetCardsInHand(State s)
	{
		if (s.route is Combat c)
			return c.hand.Count - 1;
		return 0;
	}
	
	// Every amount is fixed when this list is built, so AExhaustEntireHand, queued last, cannot
	// lower them. A doubles the shield (a count of 4 gives 8) and sets xHint 2 to match. B changes
	// only cost and retain.
	public override List<CardAction> GetActions(State s, Combat c)
		=> upgrade switch
		{
			Upgrade.None =>
			[
				new AVariableHint { hand = true, handAmount = GetCardsInHand(s) },
				new AAttack { damage = GetDmg(s, GetCardsInHand(s)), xHint = 1 },
				new AStatus { status = Status.tempShield, statusAmount = GetCardsInHand(s), targetPlayer = true, xHint = 1 },
				new AExhaustEntireHand()
			],
			Upgrade.A =>
			[
				new AVariableHint { hand = true, handAmount = GetCardsInHand(s) },
				new AAttack { damage = GetDmg(s, GetCardsInHand(s)), xHint = 1 },
				new AStatus { status = Status.tempShield, statusAmount = GetCardsInHand(s) * 2, targetPlayer = true, xHint = 2 },
				new AExhaustEntireHand()
			],
			Upgrade.B =>
			[
				new AVariableHint { hand = true, handAmount = GetCardsInHand(s) },
				new AAttack { damage = GetDmg(s, GetCardsInHand(s)), xHint = 1 },
				new AStatus { status = Status.tempShield, statusAmount = GetCardsInHand(s), targetPlayer = true, xHint = 1 },
				new AExhaustEntireHand()
			]
		};
}
