/*
 * Reshuffles the state's deck as soon as the action begins.
 */
namespace CobaltCore;

public class AForceShuffle : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		s.ShuffleDeck();
	}
}
