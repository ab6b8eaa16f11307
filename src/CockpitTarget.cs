/*
 * At combat start, queues a weaken on every enemy cockpit part that is not brittle, addressing
 * each by its column.
 */
using FSPRO;

[ArtifactMeta(owner = Deck.colorless, extraGlossary = new string[] { "parttrait.weak" })]
public class CockpitTarget : Artifact
{
    public override string Description()
    {
        return "All enemy <c=part>cockpits</c> start with <c=downside>weak</c>.";
    }

    public override string Name()
    {
        return "COCKPIT LOCK-ON";
    }

    public override void OnCombatStart(State state, Combat combat)
    {
        // i is the part's index in the enemy list and advances for every part, so otherShip.x + i
        // is that part's column. A cockpit at index 2 on a ship at x 5 is weakened at worldX 7.
        int i = 0;
        foreach (Part part in combat.otherShip.parts)
        {
            if (part.type == PType.cockpit && part.damageModifier != PDamMod.brittle)
            {
                combat.QueueImmediate(new AWeaken
                {
                    targetPlayer = false,
                    worldX = combat.otherShip.x + i,
                    artifactPulse = Key()
                });
            }
            i++;
        }
    }
}
