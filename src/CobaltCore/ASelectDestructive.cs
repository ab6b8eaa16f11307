/*
 * Two card actions that set the selected card's upgrade in place, one to B and one to A. Each does
 * nothing when no card was selected, and each supplies only its own prompt text for the
 * card-select screen.
 */
namespace CobaltCore
{
    public class ConvertUpgradeAtoB : CardAction
    {
        public override void Begin(G g, State s, Combat c)
        {
            if (selectedCard is { } card) card.upgrade = Upgrade.B;
        }

        public override string GetCardSelectText(State s)
        {
            return Loc.T("action.ConvertUpgradeAtoB.GetCardSelectText", "Pick an Upgrade A card to convert to Upgrade B.");
        }
    }

    public class ConvertUpgradeBtoA : CardAction
    {
        public override void Begin(G g, State s, Combat c)
        {
            if (selectedCard is { } card) card.upgrade = Upgrade.A;
        }

        public override string GetCardSelectText(State s)
        {
            return Loc.T("action.ConvertUpgradeBtoA.GetCardSelectText", "Pick an Upgrade B card to convert to Upgrade A.");
        }
    }
}
