/*
 * Defines a card that brings cards back from the exhaust pile, together with the CardAction that
 * moves the chosen card. Each ACardSelect browses the exhaust pile and passes the chosen card to
 * its own CloudSavePickCard, whose Begin moves that card into the hand. Upgrade B queues two
 * selections, so two cards can come back. The card itself exhausts in every version.
 */
using System.Collections.Generic;

namespace CobaltCore;

[CardMeta(rarity = Rarity.common, deck = Deck.hacker, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class CloudSaveCard : Card
{
	public override string Name() => "Cloud Save";

	// Upgrade A calls the base description key without default text because it differs from the
	// base only in cost (0 instead of 1).
	public override CardData GetData(State state)
		=> new()
		{
			cost = upgrade switch {
				Upgrade.None => 1,
				Upgrade.A => 0,
				Upgrade.B => 1
			},
			exhaust = true,

			description = upgrade switch
			{
				Upgrade.None => Loc.T("card.CloudSaveCard.desc", "Return an <c=cardtrait>exhausted</c> card to your hand."),
				Upgrade.A => Loc.T("card.CloudSaveCard.desc"),
				Upgrade.B => Loc.T("card.CloudSaveCard.desc.B", "Return two <c=cardtrait>exhausted</c> cards to your hand.")
			},
			art = Spr.cards_Desktop
		};
	public override List<CardAction> GetActions(State s, Combat c)
        => upgrade switch
		{
			Upgrade.None => [new ACardSelect()
			 {
				browseAction = new CloudSavePickCard(),
				browseSource = CardBrowse.Source.ExhaustPile,
				filterCardType = new CloudSaveCard(),
			}],
			Upgrade.A => [new ACardSelect()
			 {
				browseAction = new CloudSavePickCard(),
				browseSource = CardBrowse.Source.ExhaustPile,
				filterCardType = new CloudSaveCard(),
			}],
			Upgrade.B => [new ACardSelect()
			 {
				// B builds two separate selections, each with its own CloudSavePickCard instance,
				// so each pick action carries its own selected card.
				browseAction = new CloudSavePickCard(),
				browseSource = CardBrowse.Source.ExhaustPile,
				filterCardType = new CloudSaveCard(),
			}, new ACardSelect()
			 {
				browseAction = new CloudSavePickCard(),
				browseSource = CardBrowse.Source.ExhaustPile,
				filterCardType = new CloudSaveCard(),
			}]
		};
}
public class CloudSavePickCard : CardAction
{
    public override void Begin(G g, State s, Combat c)
    {
        // If nothing was selected, the action leaves every pile untouched.
        if (this.selectedCard is not null) {
			// The card is removed from its current pile before it is sent to hand, so it does not
			// sit in the exhaust pile and the hand at once.
			s.RemoveCardFromWhereverItIs(this.selectedCard.uuid);
            c.SendCardToHand(s, this.selectedCard);
        }
    }
	/// <summary>
	/// This prompt is shown during the browse and tells the player that Cloud Save itself cannot be
	/// chosen.
	/// </summary>
	public override string GetCardSelectText(State s)
		=> Loc.T("action.CloudSavePickCard.GetCardSelectText", "Pick an <c=cardtrait>exhausted</c> card. It returns to your hand. (You cannot pick Cloud Save!)");
}
