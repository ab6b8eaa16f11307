/*
 * An uncommon, zero-cost counterpart of JupiterCannonSummon with the same flags and the same
 * ASpawn of a JupiterDrone. The two differ only in name, rarity and cost.
 */
using System.Collections.Generic;

namespace CobaltCore;

[CardMeta(rarity = Rarity.uncommon, deck = Deck.jupiter, dontOffer = true)]
public class JupiterSuperCannonSummon : Card
{
	public override string Name()
		=> "Jupiter Eclipse";

	public override CardData GetData(State state)
		=> new CardData
		{
			cost = 0,
			temporary = true,
			retain = true,
			recycle = true,
			art = Spr.cards_goat
		};

	public override List<CardAction> GetActions(State s, Combat c)
		=> new()
		{
			new ASpawn()
			{
				// A fresh JupiterDrone is built on every call, as in the cost-1 version.
				thing = new JupiterDrone()
			}
		};
}
