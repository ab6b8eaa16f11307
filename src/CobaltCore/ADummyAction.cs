/*
 * A no-op action that ends at once because its timer is zeroed.
 */
namespace CobaltCore;

public class ADummyAction : CardAction
{
	public bool halfAction;

	public override void Begin(G g, State s, Combat c)
	{
		timer = 0.0;
	}
}
