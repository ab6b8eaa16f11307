/*
 * Defines an exhausting card that grants retain or recycle to hand cards for the rest of combat.
 * The descriptions name the rightmost cards, but the actions pass only a count. The base and A
 * versions cost 0 and add retain to one or two cards; B costs 1 and adds recycle to one card.
 */
using System.Collections.Generic;
using System;

[CardMeta(rarity = Rarity.uncommon, upgradesTo = [Upgrade.A, Upgrade.B], deck = Deck.hacker)]
public class RootAccess : Card
{
	public override string Name()
		=> "Root Access";

	public override CardData GetData(State state)
		=> new CardData
		{
			cost = upgrade switch
			{
				Upgrade.None => 0,
				Upgrade.A => 0,
				Upgrade.B => 1,
				_ => throw new ArgumentOutOfRangeException()
			},
			description = upgrade switch
			{
				Upgrade.None => Loc.T("card.RootAccess.desc", "Rightmost card gains <c=cardtrait>retain</c> for rest of combat."),
				Upgrade.A => Loc.T("card.RootAccess.desc.A", "Rightmost two cards gain <c=cardtrait>retain</c> for rest of combat."),
				Upgrade.B => Loc.T("card.RootAccess.desc.B", "Rightmost card gains <c=cardtrait>recycle</c> for rest of combat."),
				_ => throw new ArgumentOutOfRangeException()
			},
			exhaust = true,
			art = Spr.cards_Desktop
		};

	/// <summary>
	/// permanent is false in every branch, matching the rest-of-combat wording in the descriptions.
	/// </summary>
	public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
	{
		Upgrade.None => [new AAddRetainToCard { permanent = false, howManyCards = 1 }],
		Upgrade.A => [new AAddRetainToCard { permanent = false, howManyCards = 2 }],
		Upgrade.B => [new AAddRecycleToCard { permanent = false, howManyCards = 1 }],
		_ => throw new ArgumentOutOfRangeException()
	};
}
