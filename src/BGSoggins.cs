/*
 * Fills a map-coloured starfield with decorative missiles flying across it. DrawMissiles spawns a
 * missile 300 px out from (240, 135) each second, heading through that point at a random fixed
 * turn rate. Each missile emits exhaust at 80 particles per second into one shared particle
 * system. Missiles older than 4 seconds are removed. Missiles are drawn between the stars and the
 * glow.
 */
using System.Collections.Generic;

public class BGSoggins : BG
{
	/// <summary>
	/// Per-missile state, where exhaustAccum carries fractional particle counts from frame to
	/// frame.
	/// </summary>
	private class FakeMissile
	{
		public Vec pos;

		public double angle;

		public double dAngle;

		public double age;

		public double exhaustAccum;
	}

	private const double MISSILE_INTERVAL = 1.0;

	private double newMissileTimer;

	private List<FakeMissile> missiles = new List<FakeMissile>();

	private ParticleSystem ps = new ParticleSystem
	{
		gradient = 
		{
			new Color(1.0, 1.0, 1.0, 1.0),
			new Color(1.0, 1.0, 1.0, 1.0),
			new Color(1.0, 1.0, 1.0, 1.0),
			new Color(1.0, 1.0, 1.0, 0.0)
		}
	};

	public override void Render(G g, double t, Vec offset)
	{
		MapBase map = g.state.map;
		Draw.Fill(map.GetPrimaryColor());
		BGComponents.RegularNebula(g, offset, map.GetPrimaryColor());
		BGComponents.NormalStars(g, t, offset);
		DrawMissiles(g);
		BGComponents.RegularGlowMono(g, offset, map.GetVanillaGlowColor());
	}

	public void DrawMissiles(G g)
	{
		// On expiry the timer resets to the interval instead of adding to it, so at most one
		// missile spawns per frame.
		newMissileTimer -= g.dt;
		if (newMissileTimer <= 0.0)
		{
			newMissileTimer = MISSILE_INTERVAL;
			double num = Mutil.NextRand() * 3.1415926535897931 * 2.0;
			missiles.Add(new FakeMissile
			{
				pos = new Vec(240.0, 135.0) + Vec.FromAngle(num) * -300.0,
				angle = num,
				dAngle = Mutil.RemapClamped(0.0, 1.0, -1.0, 1.0, Mutil.NextRand())
			});
		}
		// Particles added in the loop below are first handled by the next call to Render.
		ps.Render(g.dt);
		foreach (FakeMissile missile in missiles)
		{
			// Emission accumulator: at dt = 1/60 it gains 1.33, the loop emits one particle and
			// keeps 0.33, so about every third frame emits two.
			missile.exhaustAccum += g.dt * 80.0;
			missile.age += g.dt;
			missile.angle += g.dt * missile.dAngle;
			missile.pos += g.dt * Vec.FromAngle(missile.angle) * 200.0;
			Draw.Sprite(Spr.bg_missile_bg, missile.pos.x, missile.pos.y, flipX: false, flipY: false, missile.angle, null, new Vec(0.0, 0.5));
			while (missile.exhaustAccum > 0.0)
			{
				missile.exhaustAccum -= 1.0;
				Particle particle = new Particle();
				particle.pos = missile.pos + Mutil.RandVel() * 5.0;
				particle.size = 8.0 + Mutil.NextRand() * 12.0;
				Color primaryColor = g.state.map.GetPrimaryColor();
				particle.color = Color.Lerp(primaryColor.gain(2.0), Colors.white, (Mutil.NextRand() < 0.5) ? 0.6 : 0.8);
				particle.lifetime = 1.5 + Mutil.NextRand() * 1.0;
				// The exhaust is pushed back along the heading at 100 px/s, plus jitter, and
				// dragVel adds a steady leftward drift.
				particle.vel = Mutil.RandVel() * 20.0 + Vec.FromAngle(missile.angle) * -100.0;
				particle.dragCoef = 3.0;
				particle.dragVel = new Vec(-48.0, 0.0);
				ps.Add(particle);
			}
		}
		// Old missiles are removed after the loop because changing the list during foreach would
		// throw.
		missiles.RemoveAll((FakeMissile m) => m.age > 4.0);
	}
}
