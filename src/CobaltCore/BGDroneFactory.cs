/*
 * Draws a factory background from parallax layers: greebles at half the offset, dense fog at
 * five-eighths, and blue and red glows. It adds foreground panels at three-quarters and a faint
 * nebula moving with the full offset.
 */
using System.Collections.Generic;

namespace CobaltCore;

public class BGDroneFactory : BG
{
	private static List<Spr> greebs = new List<Spr>
	{
		Spr.bg_greebles240
	};

	/// <summary>
	/// Pane 1 appears three times and pane 6 twice, so those sprites make up a larger share of the
	/// list given to ScatterVoronoi.
	/// </summary>
	private static List<Spr> fgPanels = new List<Spr>
	{
		Spr.bg_factoryPane_1,
		Spr.bg_factoryPane_1,
		Spr.bg_factoryPane_1,
		Spr.bg_factoryPane_2,
		Spr.bg_factoryPane_3,
		Spr.bg_factoryPane_4,
		Spr.bg_factoryPane_5,
		Spr.bg_factoryPane_6,
		Spr.bg_factoryPane_6,
		Spr.bg_factoryPane_7
	};

	private static List<Spr> clouds = new List<Spr>
	{
		Spr.bg_fog_dense
	};

	public override void Render(G g, double t, Vec offset)
	{
		MapBase map = g.state.map;
		Color col = new Color(0.15, 0.15, 0.2, 1);

		// Back
		Voronois.ScatterVoronoi(g, greebs, Vec.One * 128, 0, G.screenSize, G.screenSize / 2, offset * 4 / 8,
			new Vec(0.5, 0.5), null, null, col.gain(1), true, false, true);
		Voronois.ScatterVoronoi(g, clouds, Vec.One * 1024, 0, G.screenSize, G.screenSize / 2, offset * 5 / 8,
			new Vec(0.5, 0.5), null, null, col.gain(0.5).fadeAlpha(0.75), false, false, false);
		BGComponents.RegularGlowMono(g, offset, new Color(0, 0.5, 1, 1).gain(0.2));
		// The (1024, 1024) shift places the red glow apart from the blue one drawn with the plain
		// offset.
		BGComponents.RegularGlowMono(g, offset + new Vec(1024, 1024), new Color(1, 0, 0, 1).gain(0.2));

		//FG
		Voronois.ScatterVoronoi(g, fgPanels, Vec.One * 128, 0, G.screenSize, G.screenSize / 2, offset * 6 / 8,
			new Vec(0.5, 0.5), null, null, col.gain(0.0), true, false, true);
		Nebula.Render(g, Spr.effects_nebula_fg, new Vec(1024, 1024), offset * 8 / 8, col.gain(2).fadeAlpha(0.1), BlendMode.Normal);
	}
}
