/*
 * Adds 1 base damage to player attacks from cards whose metadata deck matches this artifact's
 * owner.
 */
using FSPRO;

[ArtifactMeta(owner = Deck.dizzy)]
public class DizzyBoost : Artifact
{
    public override string Name()
    {
        return "PHOTON CONDENSER";
    }

    public override string Description()
    {
        return "All of <c=dizzy>Dizzy's</c> card attacks deal +1 damage.";
    }

    public override int ModifyBaseDamage(int baseDamage, Card? card, State state, Combat? combat, bool fromPlayer)
    {
        if (!fromPlayer) return 0;
        // A null card, or one without metadata, compares unequal to the owner and gets 0.
        return (card?.GetMeta()?.deck == this.GetMeta().owner ? 1 : 0);
    }
}
