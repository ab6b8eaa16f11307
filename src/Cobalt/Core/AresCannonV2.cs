/*
 * Boss upgrade of the Ares artifact. When received, it takes out any AresCannon and reskins the
 * Ares wings. At each turn start it keeps an AresSuperCannon card in hand with the same two-step
 * check as the original. It also switches off one cannon per turn while the ship has more than
 * one, alternating sides through a flag kept across turns.
 */
using System.Collections.Generic;
using FSPRO;

namespace Cobalt.Core;

[ArtifactMeta(unremovable = true, owner = Deck.colorless, pools = new ArtifactPool[] { ArtifactPool.Boss })]
public class AresCannonV2 : Artifact
{
    private bool nextCannonShouldBeTheFlippedOne;
    
    public override string Description()
    {
        return
            "Replaces <c=artifact>ARES CANNON</c>.\nYour inactive cannon is <c=parttrait>armored</c>.\nAt the start of your turn, if you don't have a <c=card>War Mode</c> in your hand, gain one.";
    }

    public override void OnReceiveArtifact(State s)
    {
        // Each matching artifact gets its OnRemoveArtifact hook before RemoveAll drops it, so its
        // own cleanup runs first.
        string artifactType = "AresCannon";
        foreach (var item in s.artifacts)
            if (item.Key() == artifactType)
                item.OnRemoveArtifact(s);
        s.artifacts.RemoveAll(r => r.Key() == artifactType);
        foreach(var item in s.ship.parts)
            if (item.skin == "wing_ares")
                item.skin = "wing_aresV2";
    }

    public override void OnTurnStart(State state, Combat combat)
    {
        // Only with two or more active cannons, as after War Mode; with one there is nothing to
        // switch off, and the side flag stays put.
        if (state.ship.GetPartTypeCount(PType.cannon) > 1)
        {
            List<Part> parts = state.ship.parts;
            for (int index = 0; index < parts.Count; ++index)
            {
                // Example: with the flag false, unflipped cannons go inactive and flipped ones
                // keep their state; next turn the flag is true and the flipped ones go. This loop
                // only ever switches parts off.
                if (parts[index].type == PType.cannon && parts[index].flip == nextCannonShouldBeTheFlippedOne)
                    parts[index].active = false;
            }

            nextCannonShouldBeTheFlippedOne = !nextCannonShouldBeTheFlippedOne;
        }

        bool hasSuperCannonAlready = false;
        foreach (Card card in combat.hand)
            if (card is AresSuperCannon)
                hasSuperCannonAlready = true;
        if (!hasSuperCannonAlready)
            combat.Queue(new AAresCannon2CardDelay());
    }

    public override List<Tooltip> GetExtraTooltips()
    {
        return new List<Tooltip>
        {
            new TTCard
            {
                card = new AresSuperCannon()
            }
        };
    }
}

internal class AAresCannon2CardDelay : CardAction
{
    public override void Begin(G g, State s, Combat c)
    {
        timer = 0.0;
        
        bool hasSuperCannonAlready = false;
        foreach (Card card in c.hand)
            if (card is AresSuperCannon)
                hasSuperCannonAlready = true;
        // Rechecks at run time so that an AresSuperCannon that reached the hand first is not
        // doubled.
        if (hasSuperCannonAlready)
            return;
        
        c.QueueImmediate(new AAddCard()
        {
            card = new AresSuperCannon(),
            destination = CardDestination.Hand
        });
    }
}
