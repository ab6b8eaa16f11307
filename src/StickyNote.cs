/*
 * On pickup, queues a deck card selection with retain filtering set to false. Its action,
 * CardSelectAddRetainForever, permanently sets the chosen card's retain override to true and shows
 * that card.
 */
using System.Collections.Generic;
using FSPRO;

[ArtifactMeta(owner = Deck.hacker, extraGlossary = new string[] { "cardtrait.retain" })]
public class StickyNote : Artifact
{
    public override string Description()
    {
        return "Choose a card that does not <c=cardtrait>retain</c> in your deck. It gains <c=cardtrait>retain</c>.";
    }

    public override void OnReceiveArtifact(State state)
    {
        // OnReceiveArtifact receives no Combat, so the selection goes to the state's current
        // queue.
        state.GetCurrentQueue().QueueImmediate(new ACardSelect()
        {
            browseAction = new CardSelectAddRetainForever(),
            browseSource = CardBrowse.Source.Deck,
            filterRetain = false
        });
    }
}

/// <summary>
/// Browse action applied to the card the player picked in the selection above.
/// </summary>
public class CardSelectAddRetainForever : CardAction
{
    public override Route? BeginWithRoute(G g, State s, Combat c)
    {
        Card card = this.selectedCard;
        if (card != null)
        {
            // The override is marked permanent as well as set. A missing selection returns null
            // and leaves every card unchanged.
            card.retainOverrideIsPermanent = true;
            card.retainOverride = true;
            return new ShowCards()
            {
                messageKey = "showcards.addedRetain",
                cardIds = new List<int> { card.uuid }
            };
        }
        return null;
    }

    public override string GetCardSelectText(State s)
    {
        // The prompt's default text also explains retain, so the player knows what they are
        // granting.
        return Loc.T("action.CardSelectAddRetainForever.GetCardSelectText", "Select a card to add <c=cardtrait>retain</c> to, forever.\n(<c=cardtrait>Retain</c> cards are not discarded at the end of your turn!)");
    }
}
