/*
 * Fills the whole background with black and draws nothing else.
 */
namespace Cobalt.Core;

public class BGBlack : BG
{
	public override void Render(G g, double t, Vec offset)
	{
		Draw.Fill(Colors.black);
	}
}
