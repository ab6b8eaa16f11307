/*
 * Queues 3 droneShift for the player at the start of turn 1 of each combat, pulsing this
 * artifact's icon.
 */
using FSPRO;

[ArtifactMeta(owner = Deck.goat, extraGlossary = new string[] { "status.droneShift" })]
public class GoatThrusters : Artifact
{
    public override string Description()
    {
        return "Gain 3 <c=status>DRONESHIFT</c> on the first turn.";
    }

    public override string Name()
    {
        return "WAVE CONTROL";
    }

    public override void OnTurnStart(State state, Combat combat)
    {
        // Any later turn leaves droneShift alone, so the bonus comes once per combat.
        if (combat.turn == 1)
        {
            combat.QueueImmediate(new AStatus
            {
                status = Status.droneShift,
                statusAmount = 3,
                targetPlayer = true,
                artifactPulse = Key()
            });
        }
    }
}
