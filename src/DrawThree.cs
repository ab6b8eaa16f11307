/*
 * A pure draw card whose upgrades trade cost against draw count. The base card costs 1 and draws
 * 3, A costs 1 and draws 5, and B costs 0 and draws 2.
 */
using System.Collections.Generic;

[CardMeta(
	rarity = Rarity.common,
	deck = Deck.riggs,
	upgradesTo = [Upgrade.A, Upgrade.B]
	)]
public class DrawThree : Card
{

	public override string Name()
	{
		return "Quick Thinking";
	}

	public override CardData GetData(State state)
	{
		return new CardData
		{
			cost = this.upgrade switch { Upgrade.None => 1, Upgrade.A => 1, Upgrade.B => 0 },
			art = Spr.cards_QuickThinking
		};
	}

	public override List<CardAction> GetActions(State s, Combat c) {
		return this.upgrade switch {
			Upgrade.None => [
				new ADrawCard() { count = 3 }
			],
			Upgrade.A => [
				new ADrawCard() { count = 5}
			],
			Upgrade.B => [
				new ADrawCard() { count = 2 }
			]
		};
	}
}
