namespace Cobalt.Core;

public class BGAbandonedShipyard : BG
{
	public override void Render(G g, double t, Vec offset)
	{
		var map = g.state.map;
		MapBase location = map;
		// The incoming offset is thrown away, so this backdrop never scrolls.
		offset = new Vec();
		Draw.Fill(location.GetPrimaryColor());
		BGComponents.RegularNebula(g, offset, location.GetPrimaryColor());
		BGComponents.NormalStars(g, location.age, offset);
		BGComponents.ScrapField(g, offset, location.GetPrimaryColor().gain(0.7), 1.0);
		// Black tint draws the shipyard as a silhouette against the nebula.
		Draw.Sprite(Spr.bg_abandoned_shipyard, 250.0, 0.0, false, false, 0.0, null, null, null, null, Colors.black);
		BGComponents.RegularGlowMono(g, offset, location.GetVanillaGlowColor());
	}
}
