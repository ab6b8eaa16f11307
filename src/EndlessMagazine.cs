/*
 * Gives the player one stack of the endlessMagazine status for 2 energy. A also adds a 2-damage
 * attack on the enemy after the status. B plays the same as the base card but does not exhaust.
 */
using System.Collections.Generic;

[CardMeta(
	rarity = Rarity.rare,
	deck = Deck.peri,
	upgradesTo = [Upgrade.A, Upgrade.B]
	)]
public class EndlessMagazine : Card
{

	public override string Name()
	{
		return "Endless Magazine";
	}

	public override CardData GetData(State state)
	{
		return new CardData
		{
			cost = 2,
			exhaust = upgrade switch { Upgrade.None => true, Upgrade.A => true, Upgrade.B => false}
	};
	}

	public override List<CardAction> GetActions(State s, Combat c) {
		return this.upgrade switch {
			Upgrade.None => [
				new AStatus() { targetPlayer = true, status = Status.endlessMagazine, statusAmount = 1 }
			],
			Upgrade.A => [
				new AStatus() { targetPlayer = true, status = Status.endlessMagazine, statusAmount = 1 }, new AAttack() { targetPlayer = false, damage = GetDmg(s, 2) }
			],
			Upgrade.B => [
				new AStatus() { targetPlayer = true, status = Status.endlessMagazine, statusAmount = 1 }
			]
		};
	}
}
