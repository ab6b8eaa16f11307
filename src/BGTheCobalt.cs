/*
 * Draws a blue space scene around a core at (390, 135). Nebula and stars drift diagonally with t,
 * an inner rock sprite turns one way, then the pulsing singularity and a ring of lit specks are
 * drawn, and an outer rock sprite turns the other way on top. DrawSingularity is static and reads
 * only the static colours, so it can be called without an instance, with beams or glow turned off.
 */
using System;

public class BGTheCobalt : BG
{
	private static Color singularityGlow0 = new Color("ffffff");

	private static Color singularityGlow1 = new Color("67f2ff");

	private static Color singularityGlow2 = new Color("005eff");

	private static Color spaceColor = new Color("101057");

	private static Color glowColor = new Color("2f2ffb");

	private static Color rockLitColor = new Color("146aff");

	public override void Render(G g, double t, Vec offset)
	{
		// Speed multiplier for drift and rotation, fixed at 1.
		double num = 1.0;
		MapBase map = g.state.map;
		Vec vec = t * new Vec(36.0, -36.0) * num;
		Vec c = new Vec(390.0, 135.0);
		Draw.Fill(spaceColor);
		BGComponents.RegularNebula(g, vec, spaceColor);
		BGComponents.NormalStars(g, map.age, vec);
		Vec value = new Vec(0.5, 0.5);
		// The pulse runs from 0 to 1, giving a singularity size from 48 to 50.
		double num2 = 0.5 + 0.5 * Math.Sin(t * 3.0);
		double singularitySize = 48.0 + 2.0 * num2;
		Draw.Sprite(Spr.bg_bg_core_rocks_inner, c.x, c.y, flipX: false, flipY: false, (0.0 - t) * num * 0.05000000074505806, null, value, new Vec(0.75, 0.75));
		DrawSingularity(g, t, c, num2, singularitySize);
		int num3 = 60;
		double num4 = 0.10000000149011612;
		// Ring of 60 specks that drift with t at 0.1 rad/s. Y is squashed to 0.2, specks with y
		// below -0.1 are skipped, and the rest are tilted by -0.63 rad at radius 40.
		for (int i = 0; i < num3; i++)
		{
			Vec vec2 = new Vec(Mutil.Rand((double)i * 0.10000000149011612), Mutil.Rand((double)i * 0.2199999988079071));
			double num5 = (double)i / (double)num3 * 3.1415926535897931 * 2.0 + t * num4 + Mutil.Rand((double)i * 0.32540000677108765);
			Vec v = new Vec(Math.Cos(num5), Math.Sin(num5));
			v.y *= 0.20000000298023224;
			if (!(v.y < -0.10000000149011612))
			{
				v = v.rotate(-0.62831854008063438);
				double num6 = Mutil.Rand(i);
				Vec c2 = c + v * 40.0 + vec2 * 1.0;
				Draw.Rect(c2.x, c2.y, 1.0 + num6 * 2.0, 1.0 + num6 * 2.0, rockLitColor);
			}
		}
		// Drawn after the specks so the outer rocks cover part of the ring.
		Draw.Sprite(Spr.bg_bg_core_rocks, c.x, c.y, flipX: false, flipY: false, t * num * 0.05000000074505806, null, value, new Vec(0.75, 0.75));
	}

	public static void DrawSingularity(G g, double t, Vec c, double pulse, double singularitySize, bool showBeams = true, bool useGlow = true)
	{
		Vec value = new Vec(0.5, 0.5);
		if (useGlow)
		{
			Draw.Sprite(Spr.effects_glow_512, c.x, c.y, flipX: false, flipY: false, 0.0, null, value, null, null, glowColor.gain(0.5 + 0.5 * pulse), BlendMode.Screen);
		}
		// Three concentric circles are scaled from the 512 px sprite to size, size + 4 and size +
		// 14. For example, size 50 gives scales 0.098, 0.105 and 0.125. A white core sits under
		// two screen-blended halos.
		Draw.Sprite(Spr.effects_circles_circle_512, c.x, c.y, flipX: false, flipY: false, 0.0, null, value, new Vec(1.0, 1.0) * (singularitySize + 0.0) / 512.0, null, singularityGlow0);
		Draw.Sprite(Spr.effects_circles_circle_512, c.x, c.y, flipX: false, flipY: false, 0.0, null, value, new Vec(1.0, 1.0) * (singularitySize + 4.0) / 512.0, null, singularityGlow1, BlendMode.Screen);
		Draw.Sprite(Spr.effects_circles_circle_512, c.x, c.y, flipX: false, flipY: false, 0.0, null, value, new Vec(1.0, 1.0) * (singularitySize + 14.0) / 512.0, null, singularityGlow2, BlendMode.Screen);
		if (!showBeams)
		{
			return;
		}
		// The beam takes a new random angle seven times a second. Its width runs from 1 to 1 + 20r
		// and shrinks linearly over the step: for example, t = 0.5 gives phase 0.5 and factor 0.5.
		// About half the steps draw it, as three lines with the widest first.
		double num = t * 7.0;
		double num2 = Math.Floor(num);
		double num3 = num - num2;
		double num4 = Mutil.Rand(num2 * 0.4250000059604645);
		double num5 = Mutil.Rand(num2 * 0.12300000339746475) * 3.1415926535897931 * 2.0;
		double num6 = 1.0 + 20.0 * Mutil.Rand(num2 * 0.32100000977516174 + 0.10000000149011612) * Mutil.RemapClamped(0.0, 1.0, 1.0, 0.0, num3);
		Vec v = new Vec(Math.Cos(num5), Math.Sin(num5));
		Vec vec = c + v * 400.0;
		if (num4 < 0.5)
		{
			Draw.Line(c.x, c.y, vec.x, vec.y, num6 + 8.0, singularityGlow2, BlendMode.Screen);
			Draw.Line(c.x, c.y, vec.x, vec.y, num6 + 4.0, singularityGlow1, BlendMode.Screen);
			Draw.Line(c.x, c.y, vec.x, vec.y, num6, singularityGlow0, BlendMode.Screen);
		}
	}
}
