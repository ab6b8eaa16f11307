/*
 * Defines a card that adds a temporary copy of a hand card to the hand, plus the action that
 * upgrade B uses to let the player pick which card to copy. Copies come from CopyWithNewId with
 * temporaryOverride set, so each copy carries its own uuid. Only upgrade A turns exhaust off.
 */
using System.Collections.Generic;
using System;

[CardMeta(rarity = Rarity.rare, upgradesTo = [Upgrade.A, Upgrade.B], deck = Deck.hacker, extraGlossary = ["cardtrait.temporary"])]
public class BackupStick : Card
{
	public override string Name()
		=> "Backup Stick";

	public override CardData GetData(State state)
		=> new CardData
		{
			cost = 1,
			exhaust = upgrade switch
			{
				Upgrade.None => true,
				Upgrade.A => false,
				Upgrade.B => true,
				_ => throw new ArgumentOutOfRangeException()
			},
			description = upgrade switch
			{
				Upgrade.None => Loc.T("card.BackupStick.desc", "Make a <c=cardtrait>temp</c> copy of your leftmost card."),
				Upgrade.A => Loc.T("card.BackupStick.desc"),
				Upgrade.B => Loc.T("card.BackupStick.desc.B", "Choose a card in hand. Make a <c=cardtrait>temp</c> copy."),
				_ => throw new ArgumentOutOfRangeException()
			},
			art = Spr.cards_Desktop
		};

	public override List<CardAction> GetActions(State s, Combat c)
	{
		// This check runs for every upgrade, so B also yields no actions when the hand is empty or
		// holds only this card.
		if (c.hand.Count <= 0)
		{
			return [];
		}
		
		var newCard = c.hand[0].CopyWithNewId();
		// When this card sits at position 0, the next card is copied instead. For a hand of this
		// card, Shot, Dodge, the copy is of Shot.
		if (c.hand[0].uuid == uuid)
		{
			if (c.hand.Count <= 1)
			{
				return [];
			}
			newCard = c.hand[1].CopyWithNewId();
		}
		newCard.temporaryOverride = true;
		return upgrade switch
		{
			Upgrade.None => [new ADelay { time = -0.2 }, new AAddCard { card = newCard, destination = CardDestination.Hand, amount = 1 }],
			Upgrade.A => [new ADelay { time = -0.2 }, new AAddCard { card = newCard, destination = CardDestination.Hand, amount = 1 }],
			Upgrade.B => [new ACardSelect { browseAction = new ChooseCardToMakeTempCopyOfAndPutInHand{}, browseSource = CardBrowse.Source.Hand}],
				_ => throw new ArgumentOutOfRangeException()
		};
	}
}

public class ChooseCardToMakeTempCopyOfAndPutInHand : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		// Does nothing unless the browse left a Card in selectedCard.
		if (selectedCard is Card card)
		{
			var copy = card.CopyWithNewId();
			copy.temporaryOverride = true;
			c.QueueImmediate(
				new AAddCard
				{
					card = copy,
					destination = CardDestination.Hand,
					amount = 1
				}
			);
		}
	}

	public override string GetCardSelectText(State s)
	{
		return Loc.T("action.ChooseCardToMakeTempCopyOfAndPutInHand.GetCardSelectText", "Pick a card in your hand to make a temporary copy of.");
	}
}
