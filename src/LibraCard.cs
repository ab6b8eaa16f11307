/*
 * Grants the player the libra status and then attacks. The base card costs 2 for 1 libra and 1
 * base damage, and A only lowers the cost to 1. B keeps the cost at 2 but gives 2 libra and 2
 * damage, and it is the only version that exhausts.
 */
using System.Collections.Generic;
using Sentry;

[CardMeta(
	rarity = Rarity.uncommon,
	deck = Deck.peri,
	upgradesTo = [Upgrade.A, Upgrade.B]
	)]
public class LibraCard : Card
{

	public override string Name()
	{
		return "Flux";
	}

	public override CardData GetData(State state)
	{
		return new CardData
		{
			cost = this.upgrade switch { Upgrade.None => 2, Upgrade.A => 1, Upgrade.B => 2 },
			exhaust = this.upgrade switch { Upgrade.None => false, Upgrade.A => false, Upgrade.B => true },
			art = Spr.cards_Flux
		};
	}

	public override List<CardAction> GetActions(State s, Combat c) {
		// In every branch the status action is listed before the attack, so libra is applied
		// first.
		return this.upgrade switch {
			Upgrade.None => [
				new AStatus() { targetPlayer = true, status = Status.libra, statusAmount = 1 }, new AAttack() { damage = GetDmg(s, 1) }
			],
			Upgrade.A => [
				new AStatus() { targetPlayer = true, status = Status.libra, statusAmount = 1 }, new AAttack() { damage = GetDmg(s, 1) }
			],
			Upgrade.B => [
				new AStatus() { targetPlayer = true, status = Status.libra, statusAmount = 2 }, new AAttack() { damage = GetDmg(s, 2) }
			]
		};
	}
}
