namespace Cobalt.Core;

public class BGCafe : BG
{
	public override void Render(G g, double t, Vec offset)
	{
		var map = g.state.map;
		MapBase locale = map;
		Draw.Fill(locale.GetPrimaryColor());
		BGComponents.RegularNebula(g, offset, locale.GetPrimaryColor());
		// Stars use t rather than map age, so their motion follows the render time.
		BGComponents.NormalStars(g, t, offset);
		BGComponents.RegularGlowMono(g, offset, locale.GetVanillaGlowColor());
		Draw.Sprite(Spr.bg_cafe, 480.0, 0.0, false, false, 0.0, null, new Vec(1.0, 0.0));
	}
}
