/*
 * A free card that is temporary, exhausts, stays in hand between turns and can be flipped. It
 * moves the player's ship 2 spaces, or 4 on A, and B adds one evade after the move. Its metadata
 * marks it unreleased.
 */
using System.Collections.Generic;

[CardMeta(
		rarity = Rarity.common,
		deck = Deck.peri,
		unreleased = true,
		upgradesTo = [Upgrade.A, Upgrade.B]
		)]
public class Glissade : Card
{
	public override string Name()
	{
		return "Glissade";
	}

	public override CardData GetData(State state)
	{
		return new CardData
		{
			cost = 0,
			temporary = true,
			exhaust = true,
			flippable = true,
			retain = true
		};
	}

	public override List<CardAction> GetActions(State s, Combat c) {
		return this.upgrade switch {
			Upgrade.None => [
				new AMove() { targetPlayer = true, dir = 2 }
			],
			Upgrade.A => [
				new AMove() { targetPlayer = true, dir = 4 }
			],
			Upgrade.B => [
				new AMove() { targetPlayer = true, dir = 2 }, new AStatus() { targetPlayer = true, status = Status.evade, statusAmount = 1}
			]
		};
	}
}
