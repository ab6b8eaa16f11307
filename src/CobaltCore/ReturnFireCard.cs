/*
 * Defines a card, flagged unreleased in its metadata, that gives the player temporary payback and
 * one temp shield.
 */
using System.Collections.Generic;

namespace CobaltCore;

[CardMeta(rarity = Rarity.common, deck = Deck.hacker, upgradesTo = new[] { Upgrade.A, Upgrade.B }, unreleased = true)]
public class ReturnFireCard : Card
{
	public override string Name() => "Return Fire";

	public override CardData GetData(State state)
		=> new()
		{
			cost = upgrade switch
			{
				Upgrade.None => 1,
				Upgrade.A => 0,
				Upgrade.B => 1
			},
		};

	// A changes only the cost, to 0. B raises the temporary payback to 2, while the temp shield
	// stays at 1 in every version.
	public override List<CardAction> GetActions(State s, Combat c)
		=> upgrade switch
		{
			Upgrade.None =>
			[
				new AStatus { status = Status.tempPayback, statusAmount = 1, targetPlayer = true },
				new AStatus { status = Status.tempShield, statusAmount = 1, targetPlayer = true }
			],
			Upgrade.A =>
			[
				new AStatus { status = Status.tempPayback, statusAmount = 1, targetPlayer = true },
				new AStatus { status = Status.tempShield, statusAmount = 1, targetPlayer = true }
			],
			Upgrade.B =>
			[
				new AStatus { status = Status.tempPayback, statusAmount = 2, targetPlayer = true },
				new AStatus { status = Status.tempShield, statusAmount = 1, targetPlayer = true }
			]
		};
}
