/*
 * Moves the midrow object at x by dir cells, destroying whatever occupies the target cell first.
 * When nothing is at x, only the sound plays.
 */
namespace CobaltCore;

public class AKickMiette : CardAction
{
	public int x;

	public int dir;

	public bool motherDidIt = true;

	public override void Begin(G g, State s, Combat c)
	{
		timer *= 0.5;
		if (c.stuff.TryGetValue(x, out var value))
		{
			int num = x + dir;
			// Destroying first clears the target cell so that Add does not meet an existing key.
			c.DestroyDroneAt(s, num, motherDidIt);
			c.stuff.Remove(x);
			c.stuff.Add(num, value);
			value.x = num;
		}
		Audio.Play(FSPRO.Event.Move);
	}
}
