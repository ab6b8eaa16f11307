/*
 * Draws the map's colour, nebula, stars and glow following the given offset, then the cafe sprite
 * anchored to the right edge.
 */
namespace Cobalt.Core;

public class BGCafe : BG
{
	public override void Render(G g, double t, Vec offset)
	{
		MapBase map = g.state.map;
		Draw.Fill(map.GetPrimaryColor());
		BGComponents.RegularNebula(g, offset, map.GetPrimaryColor());
		BGComponents.NormalStars(g, t, offset);
		BGComponents.RegularGlowMono(g, offset, map.GetVanillaGlowColor());
		Draw.Sprite(Spr.bg_cafe, 480.0, 0.0, false, false, 0.0, null, new Vec(1.0, 0.0));
	}
}
