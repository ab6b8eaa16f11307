/*
 * Treats turn 1 as the start of combat: on that turn only, it puts a JupiterCannonSummon card
 * straight into the hand, and its tooltip previews the same card.
 */
using System.Collections.Generic;

namespace Cobalt.Core;

[ArtifactMeta(unremovable = true, owner = Deck.colorless, pools = new ArtifactPool[] { ArtifactPool.EventOnly })]
public class JupiterDroneHub : Artifact
{
    public override string Description() => "At the start of combat, gain a <c=card>Jupiter's Moons</c>.";

    public override void OnTurnStart(State state, Combat combat)
    {
        // Later turns add nothing, so there is one copy per combat.
        if (combat.turn == 1)
            combat.QueueImmediate(new AAddCard
            {
                card = new JupiterCannonSummon(),
                destination = CardDestination.Hand
            });
    }

    public override List<Tooltip> GetExtraTooltips()
    {
        return new List<Tooltip>()
        {
            new TTCard()
            {
                card = new JupiterCannonSummon()
            }
        };
    }
}
