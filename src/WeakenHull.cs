/*
 * An exhausting 3-cost attack for 2 base damage that applies weaken. A hits twice with a 1-space
 * move of the player's ship between the hits. B applies brittle instead of weaken.
 */
using System.Collections.Generic;

[CardMeta(
	rarity = Rarity.rare,
	deck = Deck.peri,
	upgradesTo = [Upgrade.A, Upgrade.B]
	)]
public class WeakenHull : Card
{


	public override string Name()
	{
		return "Weaken Hull";
	}

	public override CardData GetData(State state)
	{
		return new CardData
		{
			cost = 3,
			exhaust = true,
			art = Spr.cards_WeakenHull
		};
	}

	public override List<CardAction> GetActions(State s, Combat c) {
		return upgrade switch {
			Upgrade.None => [
				new AAttack() { weaken = true, damage = GetDmg(s, 2) }
			],
			Upgrade.A => [
				new AAttack() { weaken = true, damage = GetDmg(s, 2) }, 
				new AMove() { targetPlayer = true, dir = 1 }, 
				new AAttack() { weaken = true, damage = GetDmg(s, 2) }
			],
			Upgrade.B => [
				new AAttack() { brittle = true, damage = GetDmg(s, 2) }
			]
		};
	}
}
