using System.Collections.Generic;

/// <summary>
/// Flying low over a rocky planet: brown ground strewn with rocks that scrolls with the full
/// camera offset, with clouds passing over it and their shadows on the ground.
/// </summary>
public class BGPlanetSurface : BG
{
	private static List<Spr> rocks = new()
	{
		Spr.bg_jaggedrocks_1, Spr.bg_jaggedrocks_2, Spr.bg_jaggedrocks_3, Spr.bg_jaggedrocks_4, Spr.bg_jaggedrocks_5, Spr.bg_jaggedrocks_6, Spr.bg_jaggedrocks_7
	};

	public override bool ShipsCanCastShadows() => true;

	public override void Render(G g, double t, Vec offset)
	{
		Color ground = new Color("5b4334");
		Draw.Fill(ground);
		Voronois.ScatterVoronoi(g, rocks, Vec.One * 64, 1.0, G.screenSize, G.screenSize / 2, offset, new Vec(0.5, 0.5), new Vec(0.5, 0.5), null, ground.gain(0.6), true, false, true, true);
		// Same cloud texture twice, as in BGDesert: dark and 16 px lower for the shadow, then the
		// clouds themselves, drifting ahead at 24 px per unit of t.
		Vec clouds = offset + new Vec(0, t * 24);
		Nebula.Render(g, Spr.effects_clouds, new Vec(1024, 512), clouds + new Vec(0, 16), new Color(0, 0, 0.1, 0.25), BlendMode.Normal);
		Nebula.Render(g, Spr.effects_clouds, new Vec(1024, 512), clouds, new Color("c9a98f").fadeAlpha(0.5), BlendMode.Normal);
		BGComponents.RegularGlowMono(g, offset, new Color(1, 0.6, 0.3, 1).gain(0.2));
	}
}
