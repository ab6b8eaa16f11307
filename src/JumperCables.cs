/*
 * At the start of turn 1 of each combat, queues temp shield for the player equal to the hull
 * missing at that moment.
 */
using FSPRO;

[ArtifactMeta(owner = Deck.colorless, extraGlossary = new string[] { "status.tempShieldAlt" })]
public class JumperCables : Artifact
{
    public override string Description()
    {
        return "At the start of combat, gain <c=status>temp shield</c> equal to your missing hull.";
    }

    public override void OnTurnStart(State state, Combat combat)
    {
        // The amount is hullMax - hull: a ship at 8/12 gets 4. At full hull the status is still
        // queued, with 0.
        if (combat.turn == 1)
        {
            combat.QueueImmediate(new AStatus
            {
                targetPlayer = true,
                status = Status.tempShield,
                statusAmount = state.ship.hullMax - state.ship.hull,
                artifactPulse = Key()
            });
        }
    }
}
