/*
 * Costs 3, or 2 on A, exhausts and can be flipped. It gives the player one tableFlip status and
 * then moves the player's ship 1 space, or 3 on B.
 */
using System.Collections.Generic;

[CardMeta(
	rarity = Rarity.rare,
	deck = Deck.peri,
	upgradesTo = [Upgrade.A, Upgrade.B],
	weirdCard = true
	)]
public class TableFlipCard : Card
{

	public override string Name()
	{
		return "Table Flip";
	}

	public override CardData GetData(State state)
	{
		return new CardData
		{
			cost = this.upgrade switch { Upgrade.None => 3, Upgrade.A => 2, Upgrade.B => 3},
			exhaust = true,
			flippable = true
		};
	}

	public override List<CardAction> GetActions(State s, Combat c) {
		// In every branch the status action is listed before the move.
		return this.upgrade switch {
			Upgrade.None => [
				new AStatus() { status = Status.tableFlip, statusAmount = 1, targetPlayer = true }, new AMove() { targetPlayer = true, dir = 1 }
			],
			Upgrade.A => [
				new AStatus() { status = Status.tableFlip, statusAmount = 1, targetPlayer = true }, new AMove() { targetPlayer = true, dir = 1 }
			],
			Upgrade.B => [
				new AStatus() { status = Status.tableFlip, statusAmount = 1, targetPlayer = true }, new AMove() { targetPlayer = true, dir = 3 }
			]
		};
	}
}
