/*
 * At turn end, if the player still has any energy, queues 1 shield for the player with a dialogue
 * trigger. Its tooltip describes shield.
 */
using System.Collections.Generic;
using FSPRO;

[ArtifactMeta(owner = Deck.colorless)]
public class IonConverter : Artifact
{
    public override string Description()
    {
        return "If you end your turn with more than 0 <c=energy>ENERGY</c>, gain 1 <c=status>SHIELD</c>.";
    }

    public override string Name()
    {
        return "ION CONVERTER";
    }

    public override void OnTurnEnd(State state, Combat combat)
    {
        // Any leftover amount of 1 or more gives exactly one shield; exactly 0 gives none.
        if (combat.energy > 0)
        {
            combat.QueueImmediate(new AStatus
            {
                status = Status.shield,
                statusAmount = 1,
                targetPlayer = true,
                artifactPulse = Key(),
                dialogueSelector = ".IonConverterTrigger"
            });
        }
    }

    public override List<Tooltip> GetExtraTooltips()
    {
        // The glossary entry is passed 1, matching the amount granted.
        return new List<Tooltip> { new TTGlossary("status.shield", 1) };
    }
}
