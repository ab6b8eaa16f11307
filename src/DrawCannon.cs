/*
 * A one-energy card that attacks and then draws. Upgrade A raises the draw from 2 to 3, while
 * upgrade B keeps the draw at 2 and raises base damage from 1 to 2.
 */
using System.Collections.Generic;

[CardMeta(
	rarity = Rarity.common,
	deck = Deck.riggs,
	upgradesTo = [Upgrade.A, Upgrade.B]
	)]
public class DrawCannon : Card
{

	public override string Name()
	{
		return "Draw Shot";
	}

	public override CardData GetData(State state)
	{
		return new CardData
		{
			cost = 1,
			art = Spr.cards_Cannon
		};
	}

	public override List<CardAction> GetActions(State s, Combat c) {
		// In every branch the attack is listed before the draw, so the two actions are queued in
		// that order.
		return this.upgrade switch {
			Upgrade.None => [
				new AAttack() { damage = GetDmg(s, 1)},
				new ADrawCard() { count = 2 }
			],
			Upgrade.A => [
				new AAttack() { damage = GetDmg(s, 1) },
				new ADrawCard() { count = 3 }
			],
			Upgrade.B => [
				new AAttack() { damage = GetDmg(s, 2) },
				new ADrawCard() { count = 2 }
			]
		};
	}
}
