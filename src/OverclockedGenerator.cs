/*
 * Counts turn starts. On every third one it queues 1 energy with a dialogue trigger and resets.
 * The count persists across combats and is shown on the icon.
 */
using FSPRO;

[ArtifactMeta(owner = Deck.colorless)]
public class OverclockedGenerator : Artifact
{
    public int count;

    public override string Description()
    {
        return "Gain 1 <c=energy>ENERGY</c> every third turn.";
    }

    public override int? GetDisplayNumber(State s)
    {
        return count;
    }

    public override void OnTurnStart(State state, Combat combat)
    {
        this.count++;
        // Count 2 becomes 3, queues the energy and returns to 0.
        if (this.count >= 3)
        {
            combat.QueueImmediate(new AEnergy { changeAmount = 1, dialogueSelector = ".OverclockedGeneratorTrigger" });
            count = 0;
        }
    }
}
