/*
 * Adds 1 base damage to player attacks. A B-upgraded HellsHeartCard always gets it. Other cards
 * get it only if from the owner's deck while hull is at most half of max.
 */
using FSPRO;

[ArtifactMeta(owner = Deck.eunice)]
public class PressureFuse : Artifact
{
    public override string Description()
    {
        return "While your hull is under half its max, all of <c=eunice>Drake's</c> card attacks deal +1 damage.";
    }

    public override int ModifyBaseDamage(int baseDamage, Card? card, State state, Combat? combat, bool fromPlayer)
    {
        if (!fromPlayer) return 0;
        // This upgrade gets the bonus whatever the hull; a null card fails the type test.
        if (card is HellsHeartCard && card.upgrade == Upgrade.B) return 1;
        // hull * 2 <= hullMax avoids integer division: 4 of 10 gives 8 <= 10, so +1; 6 of 10 gives
        // 12, so 0.
        return (card?.GetMeta()?.deck == this.GetMeta().owner && state.ship.hull * 2 <= state.ship.hullMax ? 1 : 0);
    }
}
