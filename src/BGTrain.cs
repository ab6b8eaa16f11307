/*
 * Desert scene that scrolls sideways as a train moves. travelDistance accumulates direction * dt
 * and shifts x by 48 px per unit. That shift drives the ground texture, scattered desert props,
 * the tracks and, when clouds is set, two cloud layers. A blue wash and a cyan glow sit over the
 * ground, and the dust system is left out of JSON.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class BGTrain : BG
{
	private static List<Spr> desertStuff = new List<Spr>
	{
		Spr.bg_desertStuff_desert_stuff1,
		Spr.bg_desertStuff_desert_stuff2,
		Spr.bg_desertStuff_desert_stuff3,
		Spr.bg_desertStuff_desert_stuff4,
		Spr.bg_desertStuff_desert_stuff5,
		Spr.bg_desertStuff_desert_stuff6,
		Spr.bg_desertStuff_desert_stuff7,
		Spr.bg_desertStuff_desert_stuff8,
		Spr.bg_desertStuff_desert_stuff9,
		Spr.bg_desertStuff_desert_stuff10,
		Spr.bg_desertStuff_desert_stuff11,
		Spr.bg_desertStuff_desert_stuff12,
		Spr.bg_desertStuff_desert_stuff13,
		Spr.bg_desertStuff_desert_stuff14,
		Spr.bg_desertStuff_desert_stuff15,
		Spr.bg_desertStuff_desert_stuff16
	};

	private static List<Spr> trainTracks = new List<Spr> { Spr.bg_train_tracks };

	public double direction = -1.0;

	public bool clouds;

	public double travelDistance;

	[JsonIgnore]
	public ParticleSystem dust = new ParticleSystem
	{
		gradient = 
		{
			new Color("dab384"),
			new Color("dab384").fadeAlpha(0.0)
		}
	};

	public override bool ShipsCanCastShadows()
	{
		return true;
	}

	public override void Render(G g, double t, Vec offset)
	{
		travelDistance += direction * g.dt;
		// Drops the vertical offset. For example, with direction -1, after 3 s x has moved by
		// -144.
		offset = new Vec(offset.x + travelDistance * 48.0, 0.0);
		// Multiplying by 8/8 leaves the ground layers moving at the full offset rate.
		Vec vec = offset * 8.0 / 8.0;
		Draw.Fill(new Color("b78b56"));
		Nebula.Render(g, Spr.bg_desertStuff_desert_combat_bg, new Vec(1024.0, 512.0), vec, Colors.white);
		// Props are flipped at random on the x axis only, never rotated.
		Voronois.ScatterVoronoi(g, desertStuff, Vec.One * 32.0, 0.85, G.screenSize, G.screenSize / 2.0, vec, new Vec(0.5, 0.5), null, null, null, rotateRandom90deg: false, rotateRandomFree: false, flipRandomX: true);
		// Tracks use tall 16 by 1000 cells, shifted 41 px down.
		Voronois.ScatterVoronoi(g, trainTracks, new Vec(16.0, 1000.0), 0.0, G.screenSize, G.screenSize / 2.0, vec + new Vec(0.0, 41.0), new Vec(0.0, 0.0));
		dust.Render(g.dt);
		// A 30% blue fill tints everything drawn so far.
		Draw.Fill(new Color(0.0, 0.0, 1.0, 1.0).fadeAlpha(0.30000001192092896));
		BGComponents.RegularGlowMono(g, offset, new Color(0.0, 1.0, 1.0, 1.0).gain(0.20000000298023224));
		if (clouds)
		{
			// Adding travelDistance * -24 to the 48 already in vec makes clouds scroll at half the
			// ground rate. A dark copy 16 px lower is drawn first, then the tinted clouds.
			Nebula.Render(g, Spr.effects_clouds, new Vec(1024.0, 512.0), vec + new Vec(travelDistance * -24.0, 0.0) + new Vec(0.0, 16.0), new Color(0.0, 0.0, 0.30000001192092896, 0.20000000298023224));
			Nebula.Render(g, Spr.effects_clouds, new Vec(1024.0, 512.0), vec + new Vec(travelDistance * -24.0, 0.0), new Color("d4b99a"));
		}
	}
}
