/*
 * Defines a single-use, zero-cost card that spawns the object in its thing field, which starts as
 * a FakeDrone and is passed through Mutil.DeepCopy on each call.
 */
using System.Collections.Generic;

[CardMeta(deck = Deck.shard, rarity = Rarity.common, dontOffer = true)]
public class ReleaseCard : Card
{
	public StuffBase thing = new FakeDrone();
	public override string Name() => "Release";

	public override CardData GetData(State state) => new CardData
	{
		cost = 0,
		singleUse = true,
		art = Spr.cards_Release
	};

	public override List<CardAction> GetActions(State s, Combat c) => new()
	{
		new ASpawn
		{
			thing = Mutil.DeepCopy(thing)
		}
	};
}
