/*
 * Counts turn starts. On every fourth one it queues 1 overdrive for the player and resets. Nothing
 * here resets count between combats, so turns carry over from one combat to the next, and the
 * count is shown on the icon.
 */
using System.Collections.Generic;
using FSPRO;

[ArtifactMeta(owner = Deck.colorless)]
public class Overcharger : Artifact
{
    public int count;

    public override string Description()
    {
        return "Every 4th turn, gain 1 <c=status>OVERDRIVE</c>.";
    }

    public override int? GetDisplayNumber(State s)
    {
        return count;
    }

    public override void OnTurnStart(State state, Combat combat)
    {
        this.count++;
        // Exact equality: count goes 1, 2, 3, then on 4 resets to 0 and queues the status.
        if (this.count == 4)
        {
            this.count = 0;
            combat.QueueImmediate(new AStatus
            {
                targetPlayer = true,
                status = Status.overdrive,
                statusAmount = 1,
                artifactPulse = Key()
            });
        }
    }

    public override List<Tooltip> GetExtraTooltips()
    {
        List<Tooltip> list = new List<Tooltip>();
        // Glossary passed 1, the amount granted.
        list.Add(new TTGlossary("status.overdrive", 1));
        return list;
    }
}
