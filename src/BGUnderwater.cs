/*
 * Dark-blue underwater backdrop with a glow at the top centre whose gain pulses from 1.7 to 2.3
 * with game time. Three bubble sprites are scattered on 48 px cells, screen-blended in a blue tint
 * and randomly flipped on x.
 */
using System;
using System.Collections.Generic;

public class BGUnderwater : BG
{
	private static List<Spr> bubbles = new List<Spr>
	{
		Spr.bg_bg_bubbles_1,
		Spr.bg_bg_bubbles_2,
		Spr.bg_bg_bubbles_3
	};

	public override void Render(G g, double t, Vec offset)
	{
		// Vertical scroll is doubled, and the bubbles use 6/8 of it, so they move 1.5 times the
		// vertical offset and 0.75 times the horizontal.
		offset.y *= 2.0;
		Draw.Fill(new Color("011325"));
		Vec vec = new Vec(240.0, 0.0);
		double num = 500.0;
		Color col = new Color("011725");
		Glow.Draw(vec, num, col.gain(2.0 + 0.30000001192092896 * Math.Sin(g.state.time * 3.0)));
		Voronois.ScatterVoronoi(g, bubbles, Vec.One * 48.0, 2.0, G.screenSize * 1.2, G.screenSize / 2.0, offset * 6.0 / 8.0, new Vec(0.5, 0.5), null, BlendMode.Screen, new Color("06335e"), rotateRandom90deg: false, rotateRandomFree: false, flipRandomX: true);
	}
}
