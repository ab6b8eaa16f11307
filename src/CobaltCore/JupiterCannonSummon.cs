/*
 * A temporary card costing 1 with retain and recycle set, whose single action is an ASpawn of a
 * JupiterDrone.
 */
using System.Collections.Generic;

namespace CobaltCore;

[CardMeta(rarity = Rarity.common, deck = Deck.jupiter, dontOffer = true)]
public class JupiterCannonSummon : Card
{
	public override string Name()
		=> "Jupiter's Moons";

	public override CardData GetData(State state)
		=> new CardData
		{
			cost = 1,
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
				// A new drone instance is created each time GetActions runs.
				thing = new JupiterDrone()
			}
		};
}
