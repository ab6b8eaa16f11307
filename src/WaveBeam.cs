/*
 * A free, temporary piercing attack that WaveCharge creates, and its metadata keeps it out of
 * offers. The base card hits for 2 and A hits for 3. B fires two separate 2-damage piercing
 * attacks, each passed through GetDmg on its own.
 */
using System.Collections.Generic;

[CardMeta(
	rarity = Rarity.common,
	deck = Deck.peri,
	upgradesTo = [Upgrade.A, Upgrade.B],
	dontOffer = true
	)]
public class WaveBeam : Card
{


	public override string Name()
	{
		return "Wave Beam";
	}

	public override CardData GetData(State state)
	{
		return new CardData
		{
			cost = 0,
			art = Spr.cards_WaveBeam,
			temporary = true
		};
	}

	public override List<CardAction> GetActions(State s, Combat c) {
		return this.upgrade switch {
			Upgrade.None => [
				new AAttack() { damage = GetDmg(s, 2), piercing = true }
			],
			Upgrade.A => [
				new AAttack() { damage = GetDmg(s, 3), piercing = true }
			],
			Upgrade.B => [
				new AAttack() { damage = GetDmg(s, 2), piercing = true },  new AAttack() { damage = GetDmg(s, 2), piercing = true }
			]
		};
	}
}
