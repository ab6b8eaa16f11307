/*
 * Queues 2 evade for the player at the start of turn 1 of each combat, pulsing this artifact's
 * icon.
 */
using FSPRO;

[ArtifactMeta(owner = Deck.colorless, extraGlossary = new string[] { "status.evade" })]
public class JetThrusters : Artifact
{
    public override string Description()
    {
        return "Gain 2 <c=status>EVADE</c> on the first turn.";
    }

    public override void OnTurnStart(State state, Combat combat)
    {
        // Later turns add nothing, so the evade comes once per combat.
        if (combat.turn == 1)
        {
            combat.QueueImmediate(new AStatus
            {
                status = Status.evade,
                statusAmount = 2,
                targetPlayer = true,
                artifactPulse = Key()
            });
        }
    }
}
