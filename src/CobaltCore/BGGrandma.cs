/*
 * Draws a dim starfield, a mission title sprite chosen by locale and a warm glow. The offset is
 * kept, so only the stars scroll.
 */
namespace CobaltCore;

public class BGGrandma : BG
{
	public override void Render(G g, double t, Vec offset)
	{
		MapBase map = g.state.map;
		Color col = new Color(0.2, 0.2, 0.4, 1);
		Draw.Fill(col.gain(0.25));
		BGComponents.NormalStars(g, t, offset);

		// TEXT
		Draw.Sprite((DB.currentLocale.locale == "en" ? Spr.missiontext_grandma : Spr.missiontext_grandma_ja),
			510, 50, false, false, 0, null, new Vec(1, 0));

		// LIGHTING
		Glow.Draw(new Vec(480, 0), 1000, new Color(0.4, 0.1, 0, 1).gain(0.5));
	}
}
