/*
 * Defines a card that opens a selection over the discard pile and passes the chosen card to one of
 * the two follow-up actions declared below. The base and A variants use
 * PutDiscardedCardOnTopOfDrawPile, and B uses PutDiscardedCardInYourHand. ACardSelect hands over
 * the pick through each action's selectedCard. Both actions pull the card out of its current pile
 * before placing it.
 */
using System.Collections.Generic;

[CardMeta(deck = Deck.riggs, rarity = Rarity.uncommon, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class EchoCard : Card
{
    public override string Name() { return "Echo"; }
    // A looks up the same description key as the base variant but passes no fallback text. Its
    // only card-data difference from the base is cost, 0 instead of 1.
    public override CardData GetData(State state) => new CardData()
    {
        cost = upgrade switch
        {
            Upgrade.None => 1,
            Upgrade.A => 0,
            Upgrade.B => 1,
        },
        description = upgrade switch
        {
            Upgrade.None => Loc.T("card.EchoCard.desc", "Search discard; move a card to top of draw pile."),
            Upgrade.A => Loc.T("card.EchoCard.desc"),
            Upgrade.B => Loc.T("card.EchoCard.desc.b", "Search discard; move a card to your hand."),
        }
    };

    public override List<CardAction> GetActions(State s, Combat c)
    {
        return upgrade switch
        {
            Upgrade.None => new List<CardAction>
            {
                new ACardSelect()
                {
                    browseAction = new PutDiscardedCardOnTopOfDrawPile(),
                    browseSource = CardBrowse.Source.DiscardPile,
                }
            },
            
            Upgrade.A => new List<CardAction>
            {
                new ACardSelect()
                {
                    browseAction = new PutDiscardedCardOnTopOfDrawPile(),
                    browseSource = CardBrowse.Source.DiscardPile,
                }
            },
            
            Upgrade.B => new List<CardAction>
            {
                new ACardSelect()
                {
                    browseAction = new PutDiscardedCardInYourHand(),
                    browseSource = CardBrowse.Source.DiscardPile,
                }
            }
        };
    }
}

public class PutDiscardedCardOnTopOfDrawPile : CardAction
{
    public override void Begin(G g, State s, Combat c)
    {
        var card = selectedCard;
        // With no selected card, the action does nothing.
        if (card != null)
        {
            // Removing by uuid first keeps the card from sitting in the discard pile and the deck
            // at the same time.
            s.RemoveCardFromWhereverItIs(card.uuid);
            s.SendCardToDeck(card);
        }
    }

    public override string GetCardSelectText(State s)
    {
        return Loc.T("action.PutDiscardedCardOnTopOfDrawPile.GetCardSelectText", "Pick a card to move to the top of the draw pile.");
    }
}

public class PutDiscardedCardInYourHand : CardAction
{
    public override void Begin(G g, State s, Combat c)
    {
        Card card = this.selectedCard;
        if (card == null)
        {
            return;
        }
        // As in the draw-pile action, the card is removed by uuid before SendCardToHand, so it
        // ends up in one place only.
        s.RemoveCardFromWhereverItIs(card.uuid);
        c.SendCardToHand(s, card, null);
    }

    public override string GetCardSelectText(State s)
    {
        return Loc.T("action.PutDiscardedCardInYourHand.GetCardSelectText", "Pick a card to move to your hand.");
    }
}
