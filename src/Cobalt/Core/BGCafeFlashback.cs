/*
 * Draws a fixed, pink-tinted cafe scene. The incoming offset is replaced by zero so nothing moves
 * with it, and the two sprites go on last, over the stars and glow.
 */
namespace Cobalt.Core;

public class BGCafeFlashback : BG
{
	public override void Render(G g, double t, Vec offset)
	{
		var color = new Color(1, 0.5, 1).gain(0.15);
		offset = new Vec();
		Draw.Fill(color);
		BGComponents.NormalStars(g, t, offset);
		BGComponents.RegularGlowMono(g, offset, color);
		BGComponents.BigGlowingStar(new(-150, 270 + 20), new Color(1, 0.5, 1).gain(0.75));
		BGComponents.Star(new(60, 60), new Color(1, 0.5, 1).gain(0.75), 60, 1);
		Draw.Sprite(Spr.bg_space_station_alt, 350, 0, color: color.gain(0.5), originRel: new(0.5, 0.5), flipY: true);
		Draw.Sprite(Spr.bg_cafe, 480, 0, originRel: new(1, 0));
	}
}
