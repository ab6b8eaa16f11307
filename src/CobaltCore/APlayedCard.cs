/*
 * A marker action that ends at once by setting its timer to zero and changes no other state.
 */
namespace CobaltCore;

public class APlayedCard : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		timer = 0.0;
	}
}
