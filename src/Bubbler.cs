/*
 * Counts cards played from Deck.goat. Each time the count reaches TRIGGER_POINT, it queues one
 * bubbleJuice status for the player and resets. The running count is shown on the icon and flashes
 * on each goat card.
 */
using System.Collections.Generic;
using FSPRO;

[ArtifactMeta(owner = Deck.goat)]
public class Bubbler : Artifact
{
    public int count;

    private const int TRIGGER_POINT = 4;

    public override string Description()
    {
        return $"Every {TRIGGER_POINT} <c=goat>Isaac</c> cards played, gain a <c=status>bubble</c>.";
    }

    public override int? GetDisplayNumber(State s)
    {
        return count;
    }

    public override void OnPlayerPlayCard(int energyCost, Deck deck, Card card, State state, Combat combat, int handPosition, int handCount)
    {
        if (deck == Deck.goat)
        {
            this.count++;
            this.Pulse();
        }

        // The threshold check runs on every card played, but only goat cards raise count. For
        // example, the 4th goat card makes count 4, queues the status and resets it to 0.
        if (this.count >= TRIGGER_POINT)
        {
            combat.Queue(new AStatus
            {
                targetPlayer = true,
                status = Status.bubbleJuice,
                statusAmount = 1
            });
            this.count = 0;
        }
    }

    /// <summary>
    /// Both glossary entries are returned.
    /// </summary>
    public override List<Tooltip> GetExtraTooltips()
    {
        return new List<Tooltip>
        {
            new TTGlossary("status.bubbleJuice"),
            new TTGlossary("midrow.bubbleShield")
        };
    }
}
