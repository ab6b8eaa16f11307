/*
 * Sets the armor damage modifier on every missile part of the player's ship once, when the
 * artifact is picked up; later missile parts are not touched.
 */
using FSPRO;

[ArtifactMeta(owner = Deck.colorless, extraGlossary = new string[] { "parttrait.armor" })]
public class ArmoredBay : Artifact
{
    public override string Description()
    {
        return "On pickup, your <c=part>missile bay</c> gains <c=parttrait>armor</c>.";
    }

    public override void OnReceiveArtifact(State state)
    {
        foreach (Part item in state.ship.parts)
        {
            if (item.type == PType.missiles)
            {
                item.damageModifier = PDamMod.armor;
            }
        }
    }
}
