/*
 * A one-cost card that is retained in hand and exhausts when played. It gives the player the
 * hermes status: 1 stack, or 2 on A. On B it gives 1 stack plus an immediate 2-card draw.
 */
using System.Collections.Generic;

[CardMeta(
	rarity = Rarity.uncommon,
	deck = Deck.peri,
	upgradesTo = [Upgrade.A, Upgrade.B]
	)]
public class RevTheEngines : Card
{

	public override string Name()
	{
		return "Rev the Engines";
	}

	public override CardData GetData(State state)
	{
		return new CardData
		{
			cost = 1,
			art = Spr.cards_Dodge,
			retain = true,
			exhaust = true
		};
	}

	public override List<CardAction> GetActions(State s, Combat c) {
		return this.upgrade switch {
			Upgrade.None => [
				new AStatus() { status = Status.hermes, statusAmount = 1, targetPlayer = true }
			],
			Upgrade.A => [
				new AStatus() { status = Status.hermes, statusAmount = 2, targetPlayer = true }
			],
			Upgrade.B => [
				new AStatus() { status = Status.hermes, statusAmount = 1, targetPlayer = true }, new ADrawCard() { count = 2 }
			]
		};
	}
}
