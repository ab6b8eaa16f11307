using System.Collections.Generic;

/// <summary>
/// Over a city-covered planet at night: dark blocks of buildings whose detail glows with warm
/// light, under a thin blue cloud cover.
/// </summary>
public class BGPlanetCity : BG
{
	private static List<Spr> blocks = new() { Spr.bg_greebles240 };

	public override bool ShipsCanCastShadows() => true;

	public override void Render(G g, double t, Vec offset)
	{
		Color night = new Color("0c0f1f");
		Draw.Fill(night);
		// The blocks are drawn once dark, then again in the same places added in warm light, so
		// the panel detail reads as lit windows and streets.
		Voronois.ScatterVoronoi(g, blocks, Vec.One * 240, 0, G.screenSize, G.screenSize / 2, offset, new Vec(0.5, 0.5), null, null, night.gain(2), true, false, true);
		Voronois.ScatterVoronoi(g, blocks, Vec.One * 240, 0, G.screenSize, G.screenSize / 2, offset, new Vec(0.5, 0.5), null, BlendMode.Add, new Color(1, 0.7, 0.3, 1).gain(0.25), true, false, true);
		Nebula.Render(g, Spr.effects_clouds, new Vec(1024, 512), offset + new Vec(0, t * 24), new Color(0.3, 0.4, 0.8, 0.15), BlendMode.Normal);
		BGComponents.RegularGlowMono(g, offset, new Color(1, 0.6, 0.2, 1).gain(0.25));
	}
}
