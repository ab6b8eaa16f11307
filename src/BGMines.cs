using System.Collections.Generic;

/// <summary>
/// Backdrop of the minefield fight modifier: the zone's usual space with far-off mines scattered in
/// two layers behind the fight, the nearer one darker.
/// </summary>
public class BGMines : BG
{
	private static List<Spr> mines = new() { Spr.drones_spaceMineBig, Spr.drones_spaceMineNarrow };

	public override void Render(G g, double t, Vec offset)
	{
		new BGVanilla { midgroundArt = MidgroundArt.Asteroids }.Render(g, t, offset);
		Color col = g.state.map.GetPrimaryColor();
		Voronois.ScatterVoronoi(g, mines, Vec.One * 100, 1.5, G.screenSize, G.screenSize / 2, offset * 5 / 8, new Vec(0.5, 0.5), null, null, col.gain(2.5), false, true);
		Voronois.ScatterVoronoi(g, mines, Vec.One * 70, 1.5, G.screenSize, G.screenSize / 2, offset * 6 / 8, new Vec(0.5, 0.5), null, null, col.gain(1.5), false, true);
	}
}
