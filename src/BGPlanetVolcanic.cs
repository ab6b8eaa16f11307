using System;
using System.Collections.Generic;

/// <summary>
/// Over a volcanic world: black rock lit from below by lava, flashes of orange from eruptions,
/// and ash drifting across.
/// </summary>
public class BGPlanetVolcanic : BG
{
	private static List<Spr> rocks = new()
	{
		Spr.bg_jaggedrocks_1, Spr.bg_jaggedrocks_2, Spr.bg_jaggedrocks_3, Spr.bg_jaggedrocks_4, Spr.bg_jaggedrocks_5, Spr.bg_jaggedrocks_6, Spr.bg_jaggedrocks_7
	};

	public override bool ShipsCanCastShadows() => true;

	public override void Render(G g, double t, Vec offset)
	{
		Color rock = new Color("1e1113");
		Color lava = new Color(1, 0.35, 0.05, 1);
		Draw.Fill(rock);
		// The lava glow breathes with t, behind the rocks so they stand dark against it.
		BGComponents.RegularGlowMono(g, offset, lava.gain(0.45 + 0.1 * Math.Sin(t * 2)));
		Voronois.ScatterVoronoi(g, rocks, Vec.One * 80, 1.0, G.screenSize, G.screenSize / 2, offset, new Vec(0.5, 0.5), null, null, rock.gain(0.8), true, false, true, true);
		BGComponents.Lightning(g, offset, lava);
		Nebula.Render(g, Spr.effects_nebula_fg, new Vec(1024, 1024), offset + new Vec(t * 12, t * 24), new Color(0.15, 0.08, 0.08, 0.4), BlendMode.Normal);
	}
}
