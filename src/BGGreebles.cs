using System.Collections.Generic;

/// <summary>
/// Flying over the plated hull of a huge structure: two layers of greeble panels in the zone's
/// colour, the nearer one darker, with a haze between them.
/// </summary>
public class BGGreebles : BG
{
	private static List<Spr> greebs = new() { Spr.bg_greebles240 };

	public override void Render(G g, double t, Vec offset)
	{
		MapBase map = g.state.map;
		Color col = map.GetPrimaryColor();
		Draw.Fill(col.gain(0.5));
		Voronois.ScatterVoronoi(g, greebs, Vec.One * 240, 0, G.screenSize, G.screenSize / 2, offset * 5 / 8, new Vec(0.5, 0.5), null, null, col.gain(1.2), true, false, true);
		BGComponents.FGHaze(g, offset, col.gain(2).fadeAlpha(0.1));
		Voronois.ScatterVoronoi(g, greebs, Vec.One * 240, 0.5, G.screenSize, G.screenSize / 2, offset * 7 / 8, new Vec(0.5, 0.5), null, null, col.gain(0.6), true, false, true);
		BGComponents.RegularGlowMono(g, offset, map.GetVanillaGlowColor());
	}

	public override bool ShipsCanCastShadows() => true;
}
