/*
 * On pickup, raises the player's max hull and current hull by 3 each. Removing it undoes nothing.
 */
using FSPRO;

[ArtifactMeta(owner = Deck.colorless)]
public class HullPlating : Artifact
{
    public override string Description()
    {
        return "Permanently gain <c=keyword>+3</c> <c=hull>max hull</c> and <c=healing>heal 3</c> on pickup.";
    }

    public override void OnReceiveArtifact(State state)
    {
        // Both go up by 3, so missing hull is unchanged: 7/10 becomes 10/13.
        state.ship.hullMax += 3;
        state.ship.hull += 3;
    }

    public override void OnRemoveArtifact(State state)
    {
    }
}
