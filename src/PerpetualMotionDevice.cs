/*
 * When the action queue empties during the player's turn with an empty hand, queues a draw of one
 * card.
 */
using FSPRO;

[ArtifactMeta(owner = Deck.riggs)]
public class PerpetualMotionDevice : Artifact
{
    public override string Description()
    {
        return "Whenever you have no cards, draw a card.";
    }

    public override void OnQueueEmptyDuringPlayerTurn(State state, Combat combat)
    {
        // The draw is queued only while the deck or the discard still holds a card; with both
        // empty nothing is queued.
        if (combat.hand.Count == 0 && state.deck.Count + combat.discard.Count > 0)
        {
            combat.QueueImmediate(new ADrawCard { count = 1 });
        }
    }
}
