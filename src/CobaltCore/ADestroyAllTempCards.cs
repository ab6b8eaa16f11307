/*
 * When begun, asks the state to remove every temporary card.
 */
namespace CobaltCore;

public class ADestroyAllTempCards : CardAction
{


    public override void Begin(G g, State s, Combat c)
    {
        s.RemoveAllTempCards();
    }
}
