/*
 * Carries the player's shield from one combat into the next. Each combat end records the ship's
 * shield in count, and the next combat start queues that much shield for the player. count is
 * shown only outside combat.
 */
using FSPRO;

[ArtifactMeta(owner = Deck.colorless, pools = new ArtifactPool[] { ArtifactPool.Common })]
public class ShieldMemory : Artifact
{
    public int count;

    public override string Description()
    {
        return "Your <c=status>SHIELD</c> lasts between combats.";
    }

    public override int? GetDisplayNumber(State s)
    {
        // Hidden during combat, where the stored amount may differ from live shield.
        if (s.route is Combat)
        {
            return null;
        }

        return count;
    }

    public override void OnCombatStart(State state, Combat combat)
    {
        // Queued even when count is 0, as on the first combat before any combat end.
        combat.QueueImmediate(new AStatus
        {
            targetPlayer = true,
            status = Status.shield,
            statusAmount = count,
            artifactPulse = Key()
        });
    }

    public override void OnCombatEnd(State state)
    {
        // Read at combat end, so the next combat starts from this value.
        count = state.ship.Get(Status.shield);
    }
}
