/*
 * Spends 2 energy now to give the player drawNextTurn and energyNextTurn statuses. The base card
 * gives 2 draw and 2 energy. A raises the draw to 4, and B raises the energy to 3.
 */
using System.Collections.Generic;

[CardMeta(
	rarity = Rarity.uncommon,
	deck = Deck.riggs,
	upgradesTo = [Upgrade.A, Upgrade.B]
	)]
public class PrepareCard : Card
{

	public override string Name()
	{
		return "Prepare";
	}

	public override CardData GetData(State state)
	{
		return new CardData
		{
			cost = 2,
			art = Spr.cards_Prepare
		};
	}

	public override List<CardAction> GetActions(State s, Combat c) {
		// Only the amounts differ between branches; the order is always draw first, then energy.
		return this.upgrade switch {
			Upgrade.None => [
				new AStatus() { status = Status.drawNextTurn, statusAmount = 2, targetPlayer = true }, new AStatus() { status = Status.energyNextTurn, statusAmount = 2, targetPlayer = true }
			],
			Upgrade.A => [
				new AStatus() { status = Status.drawNextTurn, statusAmount = 4, targetPlayer = true }, new AStatus() { status = Status.energyNextTurn, statusAmount = 2, targetPlayer = true }
			],
			Upgrade.B => [
				new AStatus() { status = Status.drawNextTurn, statusAmount = 2, targetPlayer = true }, new AStatus() { status = Status.energyNextTurn, statusAmount = 3, targetPlayer = true }
			]
		};
	}
}
