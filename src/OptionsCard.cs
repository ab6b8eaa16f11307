/*
 * A one-energy card that gives the player evade now and 2 drawNextTurn for later. A raises evade
 * from 1 to 2. B keeps 1 evade and adds an immediate 2-card draw, listed between the two statuses.
 */
using System.Collections.Generic;

[CardMeta(
	rarity = Rarity.common,
	deck = Deck.riggs,
	upgradesTo = [Upgrade.A, Upgrade.B]
	)]
public class OptionsCard : Card
{

	public override string Name()
	{
		return "Options";
	}

	public override CardData GetData(State state)
	{
		return new CardData
		{
			cost = 1,
			art = Spr.cards_Options,
			artTint = "7a78ff"
		};
	}

	public override List<CardAction> GetActions(State s, Combat c) {
		return this.upgrade switch {
			Upgrade.None => [
				new AStatus() { status = Status.evade, statusAmount = 1, targetPlayer = true }, new AStatus() { status = Status.drawNextTurn, statusAmount = 2, targetPlayer = true }
			],
			Upgrade.A => [
				new AStatus() { status = Status.evade, statusAmount = 2, targetPlayer = true }, new AStatus() { status = Status.drawNextTurn, statusAmount = 2, targetPlayer = true }
			],
			Upgrade.B => [
				new AStatus() { status = Status.evade, statusAmount = 1, targetPlayer = true }, new ADrawCard() { count = 2 }, new AStatus() { status = Status.drawNextTurn, statusAmount = 2, targetPlayer = true }
			]
		};
	}
}
