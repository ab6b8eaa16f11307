/*
 * A free card that exhausts and adds energy this turn: 2, or 3 on A. B gives 2 now plus one
 * energyNextTurn, so its 3 energy is spread over two turns.
 */
using System.Collections.Generic;

[CardMeta(
	rarity = Rarity.common,
	deck = Deck.peri,
	upgradesTo = [Upgrade.A, Upgrade.B]
	)]
public class SpareBattery : Card
{

	public override string Name()
	{
		return "Extra Battery";
	}

	public override CardData GetData(State state)
	{
		return new CardData
		{
			cost = 0,
			exhaust = true,
			art = Spr.cards_ExtraBattery
		};
	}

	public override List<CardAction> GetActions(State s, Combat c) {
		return this.upgrade switch {
			Upgrade.None => [new AEnergy() { changeAmount = 2 }],
			Upgrade.A => [new AEnergy() { changeAmount = 3 }],
			Upgrade.B => [new AEnergy() { changeAmount = 2 }, new AStatus() { status = Status.energyNextTurn, statusAmount = 1, targetPlayer = true }]
		};
	}
}
