/*
 * Heals the player's ship by 1 hull at each combat end, never above max hull.
 */
using FSPRO;

[ArtifactMeta(owner = Deck.colorless)]
public class NanofiberHull : Artifact
{
    public override string Description()
    {
        return "<c=healing>Heal 1</c> after each combat.";
    }

    public override void OnCombatEnd(State state)
    {
        state.ship.hull++;
        // At full hull, 10/10 becomes 11 and is clamped back to 10.
        if (state.ship.hull > state.ship.hullMax)
        {
            state.ship.hull = state.ship.hullMax;
        }
    }
}
