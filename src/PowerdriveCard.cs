/*
 * Gives the player one powerdrive, and every version exhausts. The base card and A also deal 1
 * hurt to the player's own ship, with A only lowering the cost from 2 to 1. B costs 3 but drops
 * the self-damage.
 */
using System.Collections.Generic;

[CardMeta(
	rarity = Rarity.uncommon,
	deck = Deck.peri,
	upgradesTo = [Upgrade.A, Upgrade.B]
	)]
public class PowerdriveCard : Card
{

	public override string Name()
	{
		return "Power Play";
	}

	public override CardData GetData(State state)
	{
		return new CardData
		{
			cost = this.upgrade switch { Upgrade.None => 2, Upgrade.A => 1, Upgrade.B => 3 },
			art = Spr.cards_PowerPlay,
			exhaust = true
		};
	}

	public override List<CardAction> GetActions(State s, Combat c) {
		// On the base card and A, the self-hurt is listed after the status is granted.
		return this.upgrade switch {
			Upgrade.None => [
				new AStatus() { targetPlayer = true, status = Status.powerdrive, statusAmount = 1 }, new AHurt() { targetPlayer = true, hurtAmount = 1 }
			],
			Upgrade.A => [
				new AStatus() { targetPlayer = true, status = Status.powerdrive, statusAmount = 1 }, new AHurt() { targetPlayer = true, hurtAmount = 1 }
			],
			Upgrade.B => [
				new AStatus() { targetPlayer = true, status = Status.powerdrive, statusAmount = 1 }
			]
		};
	}
}
