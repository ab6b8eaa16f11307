/*
 * Counts cards played from Deck.dizzy. On every TRIGGER_POINT-th one it queues 1 shield for the
 * player and resets. The count is shown on the icon and flashes on each dizzy card; nothing here
 * clears it between turns or combats.
 */
using System.Collections.Generic;
using FSPRO;

[ArtifactMeta(owner = Deck.dizzy)]
public class Regenerator : Artifact
{
    public int count;

    private const int TRIGGER_POINT = 3;

    public override string Description()
    {
        return $"Every {TRIGGER_POINT} <c=dizzy>Dizzy</c> cards played, gain 1 <c=status>SHIELD</c>.";
    }

    public override int? GetDisplayNumber(State s)
    {
        return count;
    }

    public override void OnPlayerPlayCard(int energyCost, Deck deck, Card card, State state, Combat combat, int handPosition, int handCount)
    {
        if (deck == Deck.dizzy)
        {
            this.count++;
            this.Pulse();
        }

        // Checked after every card, though only dizzy cards raise count. The third dizzy card
        // takes count from 2 to 3, queues the shield and resets it to 0.
        if (this.count >= TRIGGER_POINT)
        {
            combat.QueueImmediate(new AStatus
            {
                targetPlayer = true,
                status = Status.shield,
                statusAmount = 1,
                artifactPulse = Key()
            });
            this.count = 0;
        }
    }

    public override List<Tooltip> GetExtraTooltips()
    {
        List<Tooltip> list = new List<Tooltip>();
        // Glossary passed 1, the shield amount granted.
        list.Add(new TTGlossary("status.shield", 1));
        return list;
    }
}
