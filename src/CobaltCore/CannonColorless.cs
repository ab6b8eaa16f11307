/*
 * A colorless attack card marked dontOffer, whose upgrade picks cost and base damage: None costs 1
 * for 1, A costs 0 for 1, and B costs 1 for 2.
 */
using System.Collections.Generic;

namespace CobaltCore;

[CardMeta(dontOffer = true, rarity = Rarity.common, upgradesTo = new[] { Upgrade.A, Upgrade.B }, deck = Deck.colorless)]
public class CannonColorless : Card
{
	public override string Name()
		=> "Basic Shot";

	public override CardData GetData(State state)
		=> new CardData
		{
			cost = upgrade switch
			{
				Upgrade.None => 1,
				Upgrade.A => 0,
				Upgrade.B => 1,
			},
			art = Spr.cards_Cannon,
			artTint = "ff3366"
		};

	// Each arm passes its base damage through GetDmg with the state instead of assigning the
	// number to damage directly.
	public override List<CardAction> GetActions(State s, Combat c)
		=> upgrade switch
		{
			Upgrade.None => new()
			{
				new AAttack() { damage = GetDmg(s, 1) }
			},
			Upgrade.A => new()
			{
				new AAttack() { damage = GetDmg(s, 1) }
			},
			Upgrade.B => new()
			{
				new AAttack() { damage = GetDmg(s, 2) }
			},
		};
}
