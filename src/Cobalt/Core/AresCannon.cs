/*
 * Keeps a Toggle Cannon card in hand. At each turn start it scans the hand and, if it finds none,
 * queues a delayed action instead of adding the card directly. That action scans the hand again
 * when it begins, because actions queued ahead of it may already have put a Toggle Cannon there,
 * and only then adds one.
 */
using System.Collections.Generic;

namespace Cobalt.Core;

[ArtifactMeta(unremovable = true, owner = Deck.colorless, pools = new ArtifactPool[] { ArtifactPool.EventOnly })]
public class AresCannon : Artifact
{
    public override string Description()
    {
        return
            "Your inactive cannon is <c=parttrait>armored</c>.\nAt the start of your turn, if you don't have a <c=card>Toggle Cannon</c> in your hand, gain one.";
    }

    public override void OnTurnStart(State state, Combat combat)
    {
        bool hasToggleCannonAlready = false;
        foreach (Card card in combat.hand)
            if (card is AresToggleCannon)
                hasToggleCannonAlready = true;
        if (!hasToggleCannonAlready)
            combat.Queue(new AAresCannonCardDelay());
    }

    public override List<Tooltip> GetExtraTooltips()
    {
        return new List<Tooltip>
        {
            new TTCard
            {
                card = new AresToggleCannon()
            }
        };
    }
}

internal class AAresCannonCardDelay : CardAction
{
    public override void Begin(G g, State s, Combat c)
    {
        timer = 0.0;
        
        bool hasToggleCannonAlready = false;
        foreach (Card card in c.hand)
            if (card is AresToggleCannon)
                hasToggleCannonAlready = true;
        // The second check stops a duplicate when the hand has changed between queuing the action
        // and running it.
        if (hasToggleCannonAlready)
            return;
        
        c.QueueImmediate(new AAddCard()
        {
            card = new AresToggleCannon(),
            destination = CardDestination.Hand
        });
    }
}
