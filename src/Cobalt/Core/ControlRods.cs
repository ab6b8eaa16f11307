/*
 * When received, it lowers the ship's baseDraw by one; it has no other hooks.
 */
namespace Cobalt.Core;

[ArtifactMeta(unremovable = true, owner = Deck.colorless, pools = new ArtifactPool[] { ArtifactPool.EventOnly })]
public class ControlRods : Artifact
{
    public override string Description()
    {
        return "<c=downside>Draw 1 less card each turn.</c>";
    }

    public override void OnReceiveArtifact(State state)
    {
        --state.ship.baseDraw;
    }
}
