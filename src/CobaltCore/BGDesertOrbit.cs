/*
 * Draws a fixed orbital view where the offset is discarded, so the nebula, stars, planet sprite
 * and red glow never scroll.
 */
namespace CobaltCore;

public class BGDesertOrbit : BG
{
	public override void Render(G g, double t, Vec offset)
	{
		offset = new Vec(0, 0);
		Color col = new Color("3b201c");

		Draw.Fill(col);

		BGComponents.RegularNebula(g, offset, col);
		BGComponents.NormalStars(g, t, offset);
		Draw.Sprite(Spr.bg_desert_orbit, 0, 0);

		BGComponents.RegularGlowMono(g, offset, new Color(1, 0, 0, 1).gain(0.4));
	}
}
