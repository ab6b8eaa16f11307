/*
 * Black sky with stars and two layers of the trippy nebula moving at 5/8 and 6/8 of the offset,
 * the second at half alpha, topped with a magenta glow.
 */
using System.Collections.Generic;

public class BGTrippy : BG
{
	private static List<Spr> nebula = new List<Spr> { Spr.bg_nebula_trippy };

	private static List<Spr> nebulafg = new List<Spr> { Spr.bg_nebula_trippy_fg };

	public override void Render(G g, double t, Vec offset)
	{
		_ = g.state.map;
		Draw.Fill(Colors.black);
		BGComponents.NormalStars(g, t, offset);
		Nebula.Render(g, Spr.bg_nebula_trippy, Vec.One * 1024.0, offset * 5.0 / 8.0 + new Vec(512.0, 512.0));
		Nebula.Render(g, Spr.bg_nebula_trippy_fg, Vec.One * 1024.0, offset * 6.0 / 8.0 + new Vec(512.0, 512.0), new Color(1.0, 1.0, 1.0, 0.5));
		BGComponents.RegularGlowMono(g, offset, new Color(1.0, 0.0, 1.0, 1.0).gain(0.30000001192092896));
	}
}
