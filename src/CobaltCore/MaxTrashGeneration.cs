/*
 * Defines a card that attacks and then adds a TrashExhaustOthers card to the draw pile, or to the
 * hand in upgrade B. GetData builds the description from the same damage values that GetActions
 * uses, so the two must be changed together.
 */
using System;
using System.Collections.Generic;

namespace CobaltCore;

/// <summary>
/// extraGlossary adds the temporary and exhaust tooltips to this card.
/// </summary>
[CardMeta(rarity = Rarity.uncommon, deck = Deck.hacker, upgradesTo = new[] { Upgrade.A, Upgrade.B }, extraGlossary = new[] { "cardtrait.temporary", "cardtrait.exhaust" })]
public class MaxTrashGeneration : Card
{
	public override string Name() => "Memory Leak";

	// The description key depends on whether the card is upgrade B. In the other branch, the inner
	// switch gives 3 for None and A and passes it through GetDmg, so the number shown matches the
	// attack.
	public override CardData GetData(State state)
		=> new()
		{
			cost = upgrade switch
			{
				Upgrade.None => 1,
				Upgrade.A => 0,
				Upgrade.B => 1
			},
			description = upgrade == Upgrade.B ? Loc.T("card.MaxTrashGeneration.desc.B", "Attack for {0} damage. Add a <c=card>Static Noise</c> to your <c=keyword>hand</c>.", new object[] { GetDmg(state, 4) }) : Loc.T("card.MaxTrashGeneration.desc", "Attack for {0} damage. Add a <c=card>Static Noise</c> to your <c=keyword>draw pile</c>.", new object[] { upgrade switch
			{
				Upgrade.None => GetDmg(state, 3),
				Upgrade.A => GetDmg(state, 3),
				Upgrade.B => GetDmg(state, 4)
			} }),
		};

	// B deals 4 instead of 3 and sends the added card to CardDestination.Hand instead of
	// CardDestination.Deck.
	public override List<CardAction> GetActions(State s, Combat c)
		=> upgrade switch
		{
			Upgrade.None =>
			[
				new AAttack { targetPlayer = false, damage = GetDmg(s, 3) },
				new AAddCard { card = new TrashExhaustOthers(), destination = CardDestination.Deck, amount = 1 }
			],
			Upgrade.A =>
			[
				new AAttack { targetPlayer = false, damage = GetDmg(s, 3) },
				new AAddCard { card = new TrashExhaustOthers(), destination = CardDestination.Deck, amount = 1 }
			],
			Upgrade.B =>
			[
				new AAttack { targetPlayer = false, damage = GetDmg(s, 4) },
				new AAddCard { card = new TrashExhaustOthers(), destination = CardDestination.Hand, amount = 1 }
			]
		};
}
