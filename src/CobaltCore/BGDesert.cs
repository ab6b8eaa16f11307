/*
 * Draws a scrolling desert that advances its own distance counter on each Render call instead of
 * using the vertical camera offset. Sand color, a ground texture, scattered desert props and the
 * dust particles share one offset. Optional clouds drift sideways against the scroll.
 */
using System.Collections.Generic;
using FMOD.Studio;
using Newtonsoft.Json;
using Sentry;

namespace CobaltCore;

public class BGDesert : BG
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

	/// <summary>
	/// Sign sets the scroll direction; -1 makes travelDistance fall by the frame delta on each
	/// Render.
	/// </summary>
	public double direction = -1;

	/// <summary>
	/// JsonIgnore keeps the particle system out of Newtonsoft serialization, while the public
	/// direction, clouds and travelDistance fields are still written.
	/// </summary>
	[JsonIgnore] public ParticleSystem dust = new ParticleSystem
	{
		gradient = new List<Color>
		{
			new Color("dab384"),
			new Color("dab384").fadeAlpha(0)
		}
	};

	public bool clouds;
	public double travelDistance;

	public override bool ShipsCanCastShadows()
	{
		return true;
	}

	public override void Render(G g, double t, Vec offset)
	{
		// Example: after frame deltas totaling 2, travelDistance is -2, giving a y offset of -96
		// while x still follows the camera.
		travelDistance += direction * g.dt;
		offset = new Vec(offset.x, travelDistance * 48);
		Vec fg_offset = offset * 8 / 8;

		Draw.Fill(new Color("b78b56"));
		Nebula.Render(g, Spr.bg_desertStuff_desert_combat_bg, new Vec(1024, 512), fg_offset, Colors.white, BlendMode.Normal);
		Voronois.ScatterVoronoi(g, desertStuff, Vec.One * 32, 0.85, G.screenSize, G.screenSize / 2, fg_offset,
			new Vec(0.5, 0.5), null, null, null, false, false, true);

		// This file never adds dust particles, so the ones drawn here must be added from
		// elsewhere.
		dust.Render(g.dt);

		if (clouds)
		{
			// The first layer is a dark translucent copy 16 units lower that acts as the clouds'
			// shadow. The sideways shift is -24 times travelDistance, so at travelDistance -2 both
			// layers move 48 units right.
			Nebula.Render(g, Spr.effects_clouds, new Vec(1024, 512), fg_offset + new Vec(travelDistance * -24, 0) + new Vec(0,16),
				new Color(0, 0, 0.3, 0.2), BlendMode.Normal);
			Nebula.Render(g, Spr.effects_clouds, new Vec(1024, 512), fg_offset + new Vec(travelDistance * -24, 0),
				new Color("d4b99a"), BlendMode.Normal);
		}
	}
}
