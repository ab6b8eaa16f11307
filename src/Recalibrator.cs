/*
 * Queues a draw of one card each time the enemy dodges a player attack, pulsing this artifact's
 * icon.
 */
using FSPRO;

[ArtifactMeta(owner = Deck.colorless)]
public class Recalibrator : Artifact
{
    public override string Description()
    {
        return "Draw a card every time you miss a shot.";
    }

    public override void OnEnemyDodgePlayerAttack(State state, Combat combat)
    {
        combat.QueueImmediate(new ADrawCard
        {
            count = 1,
            artifactPulse = Key()
        });
    }
}
