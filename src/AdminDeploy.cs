/*
 * Defines a card that plays another card from the hand at no energy cost. The base and A upgrades
 * play the card at hand position 0 and then exhaust this card. Upgrade B instead opens a hand
 * browser, and the chosen card goes to ChooseCardInYourHandToPlayForFree. Cost, description and
 * actions are each picked by a switch on upgrade, and any other upgrade value throws
 * ArgumentOutOfRangeException.
 */
using System.Collections.Generic;
using System.Linq;
using System;

[CardMeta(rarity = Rarity.common, upgradesTo = [Upgrade.A, Upgrade.B], deck = Deck.hacker)]
public class AdminDeployCard : Card
{
	public override string Name()
		=> "Admin Deploy";

	public override CardData GetData(State state)
		=> new CardData
		{
			cost = upgrade switch
			{
				Upgrade.None => 1,
				Upgrade.A => 0,
				Upgrade.B => 1,
				_ => throw new ArgumentOutOfRangeException()
			},
			description = upgrade switch
			{
				Upgrade.None => Loc.T("card.AdminDeploy.desc", "Play your leftmost card for free, then <c=cardtrait>exhaust</c> it."),
				Upgrade.A => Loc.T("card.AdminDeploy.desc"),
				Upgrade.B => Loc.T("card.AdminDeploy.desc.B.alt", "Choose a card in your hand. Play it for free."),
				_ => throw new ArgumentOutOfRangeException()
			}
		};

	public void ThisIsToTranslateThisStringForLater()
	{
		// The result of this call is discarded. GetData shows upgrade B with a different key,
		// desc.B.alt.
		Loc.T("card.AdminDeploy.desc.B", "Play your leftmost card for free.");
	}
	public override List<CardAction> GetActions(State s, Combat c)
		=> upgrade switch
		{
			Upgrade.None => [new ADelay { time = -0.5 }, new APlayOtherCard { handPosition = 0, timer = 0.5, exhaustThisCardAfterwards = true }],
			Upgrade.A => [new ADelay { time = -0.5 }, new APlayOtherCard { handPosition = 0, timer = 0.5, exhaustThisCardAfterwards = true }],
			Upgrade.B => [new ADelay { time = -0.5 }, new ACardSelect { browseAction = new ChooseCardInYourHandToPlayForFree{}, browseSource = CardBrowse.Source.Hand}],
			_ => throw new ArgumentOutOfRangeException()
		};

	/// <summary>
	/// Highlights the first hand card that is not this one, so this card never highlights itself.
	/// An empty hand, or a hand holding only this card, adds nothing.
	/// </summary>
	public override void HilightOtherCards(State s, Combat c)
	{
		var firstCard = c.hand.Where(b => b != this).FirstOrDefault();
		if (firstCard != null)
		{
			c.hilightedCards.Add(firstCard.uuid);
		}
	}
}

public class ChooseCardInYourHandToPlayForFree : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		if (selectedCard is Card card)
		{
			c.TryPlayCard(s, card, playNoMatterWhatForFree: true);
		}
	}

	public override string GetCardSelectText(State s)
	{
		return Loc.T("action.ChooseCardInYourHandToPlayForFree.GetCardSelectText", "Choose a card in your hand. It will be played at no energy cost.");
	}
}
