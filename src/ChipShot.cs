/*
 * A free, temporary card that exhausts and fires one fast attack. The upgrade sets the base damage
 * passed to GetDmg: 1 on the base card, 2 on A, or 1 with piercing on B. Its metadata keeps it out
 * of offers, so it only appears when other code adds it.
 */
using System.Collections.Generic;

[CardMeta(
	rarity = Rarity.common,
	deck = Deck.peri,
	upgradesTo = [Upgrade.A, Upgrade.B],
	dontOffer = true
	)]
public class ChipShot : Card
{

	public override string Name()
	{
		return "Chip Shot";
	}

	public override CardData GetData(State state)
	{
		return new CardData
		{
			cost = 0,
			art = Spr.cards_Cannon,
			exhaust = true,
			temporary = true
		};
	}

	public override List<CardAction> GetActions(State s, Combat c) {
		return this.upgrade switch {
			Upgrade.None => [
				new AAttack() { damage = GetDmg(s, 1), fast = true }
			],
			Upgrade.A => [
				new AAttack() { damage = GetDmg(s, 2), fast = true }
			],
			Upgrade.B => [
				new AAttack() { damage = GetDmg(s, 1), fast = true, piercing = true }
			]
		};
	}
}
