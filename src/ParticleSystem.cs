/*
 * Keeps a list of particles that share one blend mode and one age-based color gradient. Each
 * Render call first updates every particle by dt, then removes those whose ageCoef is above 1. It
 * then draws each particle that is past its delay, centered at its position plus offset. The drawn
 * color is the particle's own color multiplied by the gradient sampled at its ageCoef.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

public class ParticleSystem
{
	private static Predicate<Particle> RemoveFilter = (Particle p) => p.ageCoef > 1.0;

	public BlendState blend = BlendMode.Normal;

	public List<Particle> particles = new List<Particle>();

	public List<Color> gradient = new List<Color>
	{
		new Color("ffffff"),
		new Color("ffffff")
	};

	public bool roundPositions;

	public void Add(Particle particle)
	{
		particles.Add(particle);
	}

	public void Clear()
	{
		particles.Clear();
	}

	public void Render(double dt, Vec? offset = null)
	{
		Vec vec = offset ?? new Vec();
		foreach (Particle particle in particles)
		{
			particle.Update(dt);
		}
		// Removal comes after the update, so a particle whose ageCoef passes 1 during this frame
		// is never drawn in it.
		particles.RemoveAll(RemoveFilter);
		for (int i = 0; i < particles.Count; i++)
		{
			Particle particle2 = particles[i];
			if (!(particle2.delay > 0.0))
			{
				Spr? spr = particle2.sprite;
				// Parabola mode feeds Mutil.Parabola an input from 0.2 at ageCoef 0 up to 1.0 at
				// ageCoef 1. Other modes keep size fixed.
				double num = ((particle2.sizeMode == SizeMode.Parabola) ? (particle2.size * Mutil.Parabola(0.2 + 0.8 * particle2.ageCoef)) : particle2.size);
				double num2 = num;
				// With no sprite of its own, a particle first tries a prebuilt circle keyed by
				// floor(size + 1), drawn at scale 1; a size of 3.4 looks up key 4.
				if (!spr.HasValue && DB.circles.TryGetValue((int)Math.Floor(num + 1.0), out var value))
				{
					spr = value;
					num2 = 1.0;
				}
				// The fallback is a 128-pixel circle scaled to (size + 1) / 128, so size 3.4 gives
				// 4.4/128. A particle with its own sprite is scaled by size directly.
				if (!spr.HasValue)
				{
					spr = Spr.effects_circles_circle_128;
					num += 1.0;
					num2 = num;
					num2 /= 128.0;
				}
				Color color = Color.Gradient(gradient, particle2.ageCoef);
				Vec vec2 = particle2.pos + vec;
				if (roundPositions)
				{
					// Snaps to a whole-number position plus 0.5 on each axis.
					vec2 = vec2.round() + new Vec(0.5, 0.5);
				}
				CobaltCore.Draw.Sprite(spr, vec2.x, vec2.y, flipX: false, flipY: false, particle2.rotation, null, new Vec(0.5, 0.5), new Vec(num2, num2), null, particle2.color * color, blend);
			}
		}
	}
}
