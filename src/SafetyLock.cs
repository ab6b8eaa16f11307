/*
 * On pickup, queues a card selection over the deck with exhaust filtering on. Its action,
 * CardSelectRemoveExhaustForever, permanently sets the chosen card's exhaust override to false and
 * returns a screen showing that card.
 */
using System.Collections.Generic;
using System.Linq;
using FSPRO;

[ArtifactMeta(owner = Deck.hacker, extraGlossary = new string[] { "cardtrait.exhaust" })]
public class SafetyLock : Artifact
{
    public override string Description()
    {
        return "Choose a card with <c=cardtrait>exhaust</c> in your deck. It no longer <c=cardtrait>exhausts</c>.";
    }

    public override void OnReceiveArtifact(State state)
    {
        // OnReceiveArtifact receives no Combat, so the selection is queued on the state's current
        // queue.
        state.GetCurrentQueue().QueueImmediate(new ACardSelect()
        {
            browseAction = new CardSelectRemoveExhaustForever(),
            browseSource = CardBrowse.Source.Deck,
            filterExhaust = true
        });
    }
}

/// <summary>
/// Browse action run once the player picks a card; selectedCard holds the pick.
/// </summary>
public class CardSelectRemoveExhaustForever : CardAction
{
    public override Route? BeginWithRoute(G g, State s, Combat c)
    {
        Card card = this.selectedCard;
        if (card != null)
        {
            // The permanent flag is set alongside the override itself. With no selection, null is
            // returned and nothing changes.
            card.exhaustOverrideIsPermanent = true;
            card.exhaustOverride = false;
            return new ShowCards()
            {
                messageKey = "showcards.removedExhaust",
                cardIds = new List<int> { card.uuid }
            };
        }
        return null;
    }

    public override string GetCardSelectText(State s)
    {
        return Loc.T("action.CardSelectRemoveExhaustForever.GetCardSelectText", "Select a card to remove <c=cardtrait>exhaust</c> from, forever.");
    }
}
