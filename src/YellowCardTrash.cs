using System.Collections.Generic;

/// <summary>
/// The foul card the football referee hands out (FootballFoe): unplayable junk that clogs the hand
/// for the rest of the match. Card.Render draws no cost on it.
/// </summary>
[CardMeta(deck = Deck.trash, rarity = Rarity.common, dontOffer = true)]
public class YellowCardTrash : Card
{
	public override string Name() => "Yellow Card";

	public override CardData GetData(State state) => new() { cost = 0, unplayable = true, temporary = true };

	public override List<CardAction> GetActions(State s, Combat c) => [];
}
