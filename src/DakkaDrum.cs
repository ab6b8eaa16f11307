/*
 * Counts cards played from Deck.peri. On every TRIGGER_POINT-th one it queues a new ChipShot into
 * the player's hand and resets. The count is shown on the icon and flashes on each peri card.
 */
using System.Collections.Generic;
using FSPRO;

[ArtifactMeta(owner = Deck.peri)]
public class DakkaDrum : Artifact
{
    public int count;

    private const int TRIGGER_POINT = 5;

    public override string Description()
    {
        return $"Every {TRIGGER_POINT} <c=peri>Peri</c> cards played, gain a <c=card>Chip Shot</c>.";
    }

    public override int? GetDisplayNumber(State s)
    {
        return count;
    }

    public override void OnPlayerPlayCard(int energyCost, Deck deck, Card card, State state, Combat combat, int handPosition, int handCount)
    {
        if (deck == Deck.peri)
        {
            this.count++;
            this.Pulse();
        }

        // Checked on every card, but count only rises on peri cards. The 5th peri card makes count
        // 5, queues a ChipShot and resets it to 0.
        if (this.count >= TRIGGER_POINT)
        {
            combat.QueueImmediate(new AAddCard
            {
                card = new ChipShot(),
                destination = CardDestination.Hand
            });
            this.count = 0;
        }
    }

    public override List<Tooltip> GetExtraTooltips()
    {
        return new List<Tooltip>
        {
            new TTCard
            {
                // The tooltip builds its own ChipShot instance, separate from the cards that are
                // granted.
                card = new ChipShot()
            }
        };
    }
}
