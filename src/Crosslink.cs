/*
 * Counts player attacks and on every fifth one queues 1 evade for the player. Nothing here resets
 * count on turn or combat end, so a partial count carries over, and it is shown on the icon.
 */
using FSPRO;

[ArtifactMeta(owner = Deck.colorless, extraGlossary = new string[] { "status.evade" })]
public class Crosslink : Artifact
{
    public int count;

    public override string Description()
    {
        return "Every 5th time you attack, gain 1 <c=status>EVADE</c>.";
    }

    public override int? GetDisplayNumber(State s)
    {
        return count;
    }

    public override void OnPlayerAttack(State state, Combat combat)
    {
        count++;
        if (count >= 5)
        {
            // Resetting before queuing starts the next cycle of five at zero.
            count = 0;
            combat.QueueImmediate(new AStatus
            {
                targetPlayer = true,
                status = Status.evade,
                statusAmount = 1,
                artifactPulse = Key(),
                dialogueSelector = ".CrosslinkTrigger"
            });
        }
    }
}
