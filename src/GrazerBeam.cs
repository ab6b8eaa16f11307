/*
 * Whenever the enemy dodges a player attack by exactly one tile, queues 1 point of hurt on the
 * enemy ship, with shields hit first.
 */
using FSPRO;

[ArtifactMeta(owner = Deck.colorless)]
public class GrazerBeam : Artifact
{
    public override string Description()
    {
        return "Every time an attack misses the enemy by exactly 1 space, the enemy takes 1 damage.";
    }

    public override void OnEnemyDodgePlayerAttackByOneTile(State state, Combat combat)
    {
        combat.QueueImmediate(new AHurt
        {
            targetPlayer = false,
            hurtAmount = 1,
            hurtShieldsFirst = true,
            artifactPulse = Key()
        });
    }
}
