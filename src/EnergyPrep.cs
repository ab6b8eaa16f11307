/*
 * Queues a 1-energy gain, with a pulse of this artifact's icon, at the start of turn 1 of each
 * combat.
 */
using FSPRO;

[ArtifactMeta(owner = Deck.colorless)]
public class EnergyPrep : Artifact
{
    public override string Description()
    {
        return "Gain 1 extra <c=energy>ENERGY</c> on the first turn.";
    }

    public override string Name()
    {
        return "PREPPED BATTERIES";
    }

    public override void OnTurnStart(State state, Combat combat)
    {
        // Only turn 1 qualifies; later turns add nothing.
        if (combat.turn == 1)
        {
            combat.QueueImmediate(new AEnergy
            {
                changeAmount = 1,
                artifactPulse = Key()
            });
        }
    }
}
