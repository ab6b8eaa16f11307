/*
 * Queues a draw of 2 cards, pulsing this artifact's icon, at the start of turn 1 of each combat.
 */
using FSPRO;

[ArtifactMeta(owner = Deck.riggs)]
public class Quickdraw : Artifact
{
    public override string Description()
    {
        return "Draw 2 extra cards on the first turn.";
    }

    public override void OnTurnStart(State state, Combat combat)
    {
        if (combat.turn == 1)
        {
            combat.QueueImmediate(new ADrawCard
            {
                count = 2,
                artifactPulse = Key()
            });
        }
    }
}
