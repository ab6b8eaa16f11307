/*
 * Adds time to this action's own timer when it begins.
 */
namespace CobaltCore;

public class ADelay : CardAction
{
    public double time;
    public override void Begin(G g, State s, Combat c)
    {
        timer += time;
    }
}
