/*
 * Defines a card that copies itself: each play grants shield and adds a temporary WormFood to the
 * discard pile or the hand. The copy gets temporaryOverride set. A and B copies carry the same
 * upgrade as the card that made them, so an A play adds another A straight to the hand.
 */
using System.Collections.Generic;

namespace CobaltCore;

[CardMeta(rarity = Rarity.common, deck = Deck.hacker, upgradesTo = new[] { Upgrade.A, Upgrade.B }, extraGlossary = new[] { "cardtrait.temporary" })]
public class WormFood : Card
{
	public override string Name() => "Worm";

	// The numbers in the descriptions are literals, not read from GetActions, so they must be
	// changed alongside the statusAmount values. B alone gives plain shield, costs 0 and is not
	// retained.
	public override CardData GetData(State state)
		=> new()
		{
			cost = upgrade switch
			{
				Upgrade.None => 1,
				Upgrade.A => 1,
				Upgrade.B => 0
			},
			retain = upgrade switch
			{
				Upgrade.None => true,
				Upgrade.A => true,
				Upgrade.B => false
			},

			description = upgrade switch
			{
				Upgrade.None => Loc.T("card.WormFood.desc", "Gain {0} <c=status>temp shield</c>. Add a <c=cardtrait>temp</c> <c=card>Worm</c> to your <c=keyword>discard pile</c>.", new object[] { 2 })!,
				Upgrade.A => Loc.T("card.WormFood.desc.A", "Gain {0} <c=status>temp shield</c>. Add a <c=cardtrait>temp</c> <c=card>Worm A</c> to your <c=keyword>hand</c>.", new object[] { 2 })!,
				Upgrade.B => Loc.T("card.WormFood.desc.B", "Gain {0} <c=status>shield</c>. Add a <c=cardtrait>temp</c> <c=card>Worm B</c> to your <c=keyword>discard pile</c>.", new object[] { 1 })!
			},
			art = Spr.cards_Desktop
		};
	
	// The base copy does not set upgrade. A and B set it, so each of those copies keeps the same
	// version as the card that made it.
	public override List<CardAction> GetActions(State s, Combat c)
		=> upgrade switch
		{
			Upgrade.None =>
			[
				new AStatus { targetPlayer = true, status = Status.tempShield, statusAmount = 2 },
				new AAddCard { card = new WormFood() { temporaryOverride = true }, destination = CardDestination.Discard }
			],
			Upgrade.A =>
			[
				new AStatus { targetPlayer = true, status = Status.tempShield, statusAmount = 2 },
				new AAddCard { card = new WormFood() { temporaryOverride = true, upgrade = Upgrade.A }, destination = CardDestination.Hand }
			],
			Upgrade.B =>
			[
				new AStatus { targetPlayer = true, status = Status.shield, statusAmount = 1 },
				new AAddCard { card = new WormFood() { temporaryOverride = true, upgrade = Upgrade.B }, destination = CardDestination.Discard }
			]
		};
}
