/*
 * Draws a hub backdrop around a fixed centre at (395, 185): a background sprite, a flickering
 * white beam with particles scattered along it, a ring of small purple squares, then a foreground
 * sprite and a faint full-screen tint. The beam and tint are picked by Mutil.Rand from the
 * whole-number step of t * 4, so they change four times a second. The particle system keeps its
 * state across frames.
 */
using System;

public class BGSingularity : BG
{
	private ParticleSystem particles = new ParticleSystem
	{
		blend = BlendMode.Add
	};

	public override void Render(G g, double t, Vec offset)
	{
		Draw.Sprite(Spr.bg_hub_bg);
		Vec c = new Vec(395.0, 185.0);
		// Splits time into a step index and a phase from 0 to 1. For example, t = 1.3 gives 5.2,
		// so the step is 5 and the phase is 0.2. The width factor remaps phase * 2 (0.4) to 0.6
		// and reaches 0 by mid-step, so the beam is 1 px wide for the rest of the step.
		double num = t * 4.0;
		double num2 = Math.Floor(num);
		double num3 = num - num2;
		double num4 = Mutil.Rand(num2 * 0.4250000059604645);
		double num5 = Mutil.Rand(num2 * 0.12300000339746475) * 3.1415926535897931 * 2.0;
		double num6 = 1.0 + 10.0 * Mutil.Rand(num2 * 0.32100000977516174 + 0.10000000149011612) * Mutil.RemapClamped(0.0, 1.0, 1.0, 0.0, num3 * 2.0);
		Vec v = new Vec(Math.Cos(num5), Math.Sin(num5));
		// Folds the angle so the beam always has a y component of zero or less from the centre.
		if (v.y > 0.0)
		{
			v.y = 0.0 - v.y;
		}
		Vec vec = c + v * 400.0;
		// About 80% of steps draw the beam, but a particle is still added every frame.
		if (num4 < 0.800000011920929)
		{
			Draw.Line(c.x, c.y, vec.x, vec.y, num6, new Color(1.0, 1.0, 1.0, 1.0));
		}
		particles.Add(new Particle
		{
			pos = Vec.Lerp(c + v * 32.0, vec, Math.Pow(Mutil.NextRand(), 3.0)),
			vel = Mutil.RandVel() * 2.0,
			lifetime = 1.0 * Mutil.NextRand(),
			size = 1.0,
			color = new Color(1.0, 1.0, 1.0, 1.0)
		});
		int num7 = 30;
		double num8 = 0.10000000149011612;
		Color col = new Color("6d4b89");
		// Ring points are spread evenly by index and drift with game time at 0.1 rad per second. Y
		// is squashed to 0.2 to make an ellipse, the points whose squashed y falls below -0.1 are
		// skipped, and the rest are tilted by 0.94 rad.
		for (int i = 0; i < num7; i++)
		{
			Vec vec2 = new Vec(Mutil.Rand((double)i * 0.10000000149011612), Mutil.Rand((double)i * 0.2199999988079071));
			double num9 = (double)i / (double)num7 * 3.1415926535897931 * 2.0 + g.state.time * num8 + Mutil.Rand((double)i * 0.32540000677108765);
			Vec v2 = new Vec(Math.Cos(num9), Math.Sin(num9));
			v2.y *= 0.20000000298023224;
			if (!(v2.y < -0.10000000149011612))
			{
				v2 = v2.rotate(0.94247783352764083);
				double num10 = Mutil.Rand(i);
				Vec c2 = c + v2 * 40.0 + vec2 * 1.0;
				Draw.Rect(c2.x, c2.y, 1.0 + num10 * 2.0, 1.0 + num10 * 2.0, col);
			}
		}
		particles.Render(g.dt);
		Draw.Sprite(Spr.bg_hub_fg);
		// The tint colour is seeded from the same step, so it changes along with the beam.
		Draw.Fill(new Color(Mutil.Rand(num2), Mutil.Rand(num2 + 1.0), Mutil.Rand(num2 + 2.0), 1.0).gain(0.10000000149011612), BlendMode.Screen);
	}
}
