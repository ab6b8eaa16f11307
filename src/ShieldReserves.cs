/*
 * On pickup, permanently raises the ship's base max shield by 2. Removing it undoes nothing.
 */
using FSPRO;

[ArtifactMeta(owner = Deck.dizzy)]
public class ShieldReserves : Artifact
{
    public override string Description()
    {
        return "Permanently gain <c=keyword>+2 max shield</c> on pickup.";
    }

    public override void OnReceiveArtifact(State state)
    {
        state.ship.shieldMaxBase += 2;
    }

    public override void OnRemoveArtifact(State state)
    {
    }
}
