using System.Collections.Generic;

/// <summary>
/// Flying over a grey, airless moon pitted with craters of two sizes, scrolling with the full
/// camera offset.
/// </summary>
public class BGPlanetCraters : BG
{
	private static List<Spr> craters = new() { Spr.effects_circles_circle_128 };

	public override bool ShipsCanCastShadows() => true;

	public override void Render(G g, double t, Vec offset)
	{
		Color ground = new Color("57555e");
		Draw.Fill(ground);
		// A crater is a lit rim, its disc drawn 2 px down-right, under a dark pit. Both passes of a
		// size share the grid, so every cell puts its rim and pit in the same place.
		foreach (double size in new[] { 0.6, 0.25 })
		{
			Vec grid = Vec.One * 320 * size;
			Voronois.ScatterVoronoi(g, craters, grid, 1.2, G.screenSize, G.screenSize / 2, offset + new Vec(2, 2), new Vec(0.5, 0.5), Vec.One * size, null, ground.gain(1.35));
			Voronois.ScatterVoronoi(g, craters, grid, 1.2, G.screenSize, G.screenSize / 2, offset, new Vec(0.5, 0.5), Vec.One * size, null, ground.gain(0.7));
		}
		BGComponents.RegularGlowMono(g, offset, new Color(0.6, 0.7, 1, 1).gain(0.15));
	}
}
