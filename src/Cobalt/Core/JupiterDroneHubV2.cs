/*
 * Boss upgrade of the drone hub. When received, it runs each JupiterDroneHub's removal hook and
 * then drops them all from the artifact list. On turn 1 of each combat it adds a
 * JupiterSuperCannonSummon card to the hand, and the tooltip shows that card.
 */
using System.Collections.Generic;

namespace Cobalt.Core;

[ArtifactMeta(unremovable = true, owner = Deck.colorless, pools = new ArtifactPool[] { ArtifactPool.Boss })]
public class JupiterDroneHubV2 : Artifact
{
    public override string Description() =>
        "Replaces <c=artifact>JUPITER DRONES</c>.\nAt the start of combat, gain a <c=card>Jupiter Eclipse</c>.";

    public override void OnReceiveArtifact(State s)
    {
        string artifactType = "JupiterDroneHub";
        foreach (var item in s.artifacts)
            if (item.Key() == artifactType)
                item.OnRemoveArtifact(s);
        s.artifacts.RemoveAll(r => r.Key() == artifactType);
    }

	public override void OnTurnStart(State state, Combat combat)
    {
        // Turn 1 stands for the start of combat, so the card comes once per combat.
        if (combat.turn == 1)
            combat.QueueImmediate(new AAddCard
            {
                card = new JupiterSuperCannonSummon(),
                destination = CardDestination.Hand
            });
    }

    public override List<Tooltip> GetExtraTooltips()
    {
        return new List<Tooltip>()
        {
            new TTCard()
            {
                card = new JupiterSuperCannonSummon()
            }
        };
    }
}
