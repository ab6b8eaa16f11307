/*
 * Layers the map's primary colour, nebula, stars and a scrap field with a zeroed offset, then a
 * black-tinted shipyard sprite, then the map's glow on top.
 */
namespace Cobalt.Core;

public class BGAbandonedShipyard : BG
{
	public override void Render(G g, double t, Vec offset)
	{
		MapBase map = g.state.map;
		offset = new Vec();
		Draw.Fill(map.GetPrimaryColor());
		BGComponents.RegularNebula(g, offset, map.GetPrimaryColor());
		BGComponents.NormalStars(g, map.age, offset);
		BGComponents.ScrapField(g, offset, map.GetPrimaryColor().gain(0.7), 1.0);
		Draw.Sprite(Spr.bg_abandoned_shipyard, 250.0, 0.0, false, false, 0.0, null, null, null, null, Colors.black);
		BGComponents.RegularGlowMono(g, offset, map.GetVanillaGlowColor());
	}
}
