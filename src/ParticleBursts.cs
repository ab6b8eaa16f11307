/// <summary>
/// Spawns one-shot particle bursts for combat, card and screen effects by pushing new particles
/// into the shared PFX layers or a caller-given system; nothing is kept between calls. Each method
/// picks a count, a spawn region and random motion from Mutil, and the chosen layer decides how the
/// particles blend. Where a particle needs an outline or smoke twin, paired layers are filled
/// together with matching motion.
/// </summary>
public static class ParticleBursts
{
	public static void CannonTrail(Rect rect)
	{
		// Spawns one particle per pixel of rect height, capped at 1000; a zero or negative height
		// spawns none.
		double num = System.Math.Min(1000.0, 1.0 * rect.h);
		// A single random phase is shared by the whole trail, so horizontal drag velocity forms a
		// sine wave along y with a 7 px/s amplitude and about 21 px per cycle.
		double num2 = Mutil.NextRand();
		for (int i = 0; (double)i < num; i++)
		{
			Vec rhs = Mutil.RandVel() * 5.0;
			Vec lhs = new Vec(rect.x, rect.y) + Mutil.RandBox01() * new Vec(rect.w, rect.h);
			PFX.combatAdd.Add(new Particle
			{
				pos = lhs,
				size = 1.0 + 1.0 * Mutil.NextRand(),
				vel = rhs,
				color = new Color(0.3, 0.3, 0.5, 1.0),
				dragCoef = Mutil.NextRand(),
				dragVel = new Vec(System.Math.Sin(num2 * 6.28 + lhs.y * 0.3), 0.0) * 7.0,
				lifetime = 0.3 + 1.4 * Mutil.NextRand(),
				gravity = 0.0
			});
		}
	}

	public static void Corrosion(Vec p)
	{
		for (int i = 0; i < 20; i++)
		{
			Vec vel = Mutil.RandVel() * 50.0;
			PFX.screenSpaceAdd.Add(new Particle
			{
				pos = p,
				size = 4.0 * Mutil.NextRand(),
				vel = vel,
				color = new Color(0.0, 1.0, 0.0, 1.0),
				dragCoef = 1.0,
				lifetime = 0.3 + 0.3 * Mutil.NextRand(),
				gravity = 0.5
			});
		}
	}

	/// <summary>
	/// Spawns twenty explosion-layer puffs, each started at a small random jitter from p so the
	/// burst has some body.
	/// </summary>
	public static void Heat(Vec p)
	{
		for (int i = 0; i < 20; i++)
		{
			Vec vel = Mutil.RandVel() * 50.0;
			PFX.screenSpaceExplosion.Add(new Particle
			{
				pos = p + 5.0 * Mutil.RandVel(),
				size = 10.0 * Mutil.NextRand(),
				vel = vel,
				dragCoef = 2.0,
				lifetime = 0.3 + 0.3 * Mutil.NextRand()
			});
		}
	}

	public static void HullImpact(G g, Vec hitPos, bool targetPlayer, bool isDirectional, bool fromDrone)
	{
		for (int i = 0; i < 50; i++)
		{
			Vec vel = Mutil.RandVel() * 150.0;
			// Directional hits force vel.y toward one side and triple it, so 20 with targetPlayer
			// becomes −60. A drone source then scales that by 0.4, giving −24.
			if (isDirectional)
			{
				vel.y = (targetPlayer ? (-3) : 3) * System.Math.Abs(vel.y);
			}
			if (fromDrone)
			{
				vel.y *= 0.4;
			}
			PFX.combatAdd.Add(new Particle
			{
				pos = hitPos,
				size = 1.0 + 5.0 * Mutil.NextRand(),
				vel = vel,
				color = new Color(1.0, 0.6, 0.2, 1.0),
				dragCoef = 12.0 + 4.0 * Mutil.NextRand(),
				lifetime = 0.0 + 1.0 * Mutil.NextRand()
			});
		}
	}

	public static void ShieldImpact(G g, Vec hitPos, bool targetPlayer)
	{
		for (int i = 0; i < 60; i++)
		{
			Vec vel = Mutil.RandVel() * 80.0;
			// The y sign is forced as in HullImpact, but without scaling.
			vel.y = (targetPlayer ? (-1) : 1) * System.Math.Abs(vel.y);
			PFX.combatAdd.Add(new Particle
			{
				pos = hitPos,
				size = 1.0 + 2.0 * Mutil.NextRand(),
				vel = vel,
				color = Colors.healthBarShield.gain(0.5 + Mutil.NextRand() * 0.5),
				dragCoef = 2.0 + 2.0 * Mutil.NextRand(),
				lifetime = 0.0 + 1.0 * Mutil.NextRand(),
				gravity = 0.0
			});
		}
	}

	public static void DroneSpawn(int worldX, bool spawnedByPlayer)
	{
		for (int i = 0; i < 30; i++)
		{
			Vec vel = Mutil.RandVel() * 60.0;
			vel.y = (spawnedByPlayer ? (-1) : 1) * System.Math.Abs(vel.y);
			// Sideways speed is cut to 30%, so the puff streams mostly along y from the missile
			// point. Spawn spots spread ±2 px in x and up to 20 px along the launch side.
			vel.x *= 0.3f;
			PFX.combatAlpha.Add(new Particle
			{
				pos = FxPositions.Missile(worldX, spawnedByPlayer) + new Vec((-2.0) + 4.0 * Mutil.NextRand(), (double)((spawnedByPlayer ? (-1) : 1) * 20) * Mutil.NextRand()),
				size = 2.0 + 2.0 * Mutil.NextRand(),
				vel = vel,
				color = new Color(1.0, 1.0, 1.0, 0.3f),
				dragCoef = 4.0 + 4.0 * Mutil.NextRand(),
				lifetime = 0.2 + 0.4 * Mutil.NextRand(),
				gravity = 0.0
			});
		}
	}

	/// <summary>
	/// Each of the 20 passes adds a spark colored for shields or hull. Unless justShields, it also
	/// adds a larger dim smoke puff in the alpha layer, for 20 or 40 particles. Both get 25 px/s of
	/// sideways push per unit of dir, a +100 y speed and a 48 px/s y drag target.
	/// </summary>
	public static void WallImpact(G g, Vec hitPos, bool justShields, int dir)
	{
		for (int i = 0; i < 20; i++)
		{
			PFX.combatAdd.Add(new Particle
			{
				pos = hitPos + new Vec(0.0, Mutil.NextRand() * 12.0 - 6.0),
				size = 1.0 + 1.0 * Mutil.NextRand(),
				vel = new Vec(dir * 25, 0.0) + new Vec(0.0, 100.0) + Mutil.RandVel() * 100.0 * new Vec(0.2, 1.0),
				color = (justShields ? Colors.healthBarShield.gain(0.5 + Mutil.NextRand() * 0.5) : new Color(1.0, 0.6, 0.2, 1.0)),
				dragCoef = 4.0 + 4.0 * Mutil.NextRand(),
				dragVel = new Vec(0.0, 48.0),
				lifetime = 0.0 + 1.0 * Mutil.NextRand()
			});
			if (!justShields)
			{
				PFX.combatAlpha.Add(new Particle
				{
					pos = hitPos + new Vec(0.0, Mutil.NextRand() * 12.0 - 6.0),
					size = 6.0 + 6.0 * Mutil.NextRand(),
					vel = new Vec(dir * 25, 0.0) + new Vec(0.0, 100.0) + Mutil.RandVel() * 100.0 * new Vec(0.2, 1.0),
					color = new Color(0.3, 0.32, 0.4, 0.3),
					dragCoef = 2.0 + 2.0 * Mutil.NextRand(),
					dragVel = new Vec(0.0, 48.0),
					lifetime = 0.0 + 2.0 * Mutil.NextRand()
				});
			}
		}
	}

	public static void CardExhaust(Rect cardRectScreenPos)
	{
		for (int i = 0; i < 100; i++)
		{
			Vec vec = new Vec(cardRectScreenPos.x, cardRectScreenPos.y);
			// Half the points go on the top or bottom edge at a random x and the rest on the left
			// or right edge at a random y, so all 100 spawn on the card outline.
			if (Mutil.NextRand() < 0.5)
			{
				vec.x += Mutil.NextRand() * cardRectScreenPos.w;
				vec.y += ((Mutil.NextRand() > 0.5) ? cardRectScreenPos.h : 0.0);
			}
			else
			{
				vec.x += ((Mutil.NextRand() > 0.5) ? cardRectScreenPos.w : 0.0);
				vec.y += Mutil.NextRand() * cardRectScreenPos.h;
			}
			Vec vel = Mutil.RandVel() * 20.0;
			PFX.screenSpaceAdd.Add(new Particle
			{
				pos = vec,
				size = 2.0 + 4.0 * Mutil.NextRand(),
				vel = vel,
				color = new Color(1.0, 1.0, 1.0, 0.3f),
				dragCoef = 4.0 + 4.0 * Mutil.NextRand(),
				lifetime = 0.2 + 0.4 * Mutil.NextRand(),
				gravity = -0.2
			});
		}
	}

	public static void CardUpgradeFX(ParticleSystem particles, Rect cardRectScreenPos, Upgrade upgrade = Upgrade.A)
	{
		// Upgrade A gives 150 blue particles at 80 × RandVel with sizes 1 to 13. Any other upgrade
		// gives 200 red ones at 120 × RandVel, sizes 1 to 7, with gravity −0.3 instead of −0.2.
		bool flag = upgrade == Upgrade.A;
		int num = (flag ? 150 : 200);
		for (int i = 0; i < num; i++)
		{
			Vec vec = new Vec(cardRectScreenPos.x, cardRectScreenPos.y);
			if (Mutil.NextRand() < 0.5)
			{
				vec.x += Mutil.NextRand() * cardRectScreenPos.w;
				vec.y += ((Mutil.NextRand() > 0.5) ? cardRectScreenPos.h : 0.0);
			}
			else
			{
				vec.x += ((Mutil.NextRand() > 0.5) ? cardRectScreenPos.w : 0.0);
				vec.y += Mutil.NextRand() * cardRectScreenPos.h;
			}
			Vec vel = Mutil.RandVel() * 40.0 * (double)((!flag) ? 3 : 2);
			particles.Add(new Particle
			{
				pos = vec,
				size = 1.0 + (double)(flag ? 4 : 2) * (3.0 * Mutil.NextRand()),
				vel = vel,
				color = (flag ? new Color(0.32f, 0.6f, 1.0, 1.0) : new Color(1.0, 0.22f, 0.41f, 1.0)),
				dragCoef = 2.0 + 4.0 * Mutil.NextRand(),
				lifetime = 0.7 + 0.6 * Mutil.NextRand(),
				gravity = (flag ? (-0.2) : (-0.3))
			});
		}
	}

	/// <summary>
	/// Adds a single particle per call, so callers set the rate. Width minus one keeps right-edge
	/// points on the last pixel column, and half the particles get half brightness.
	/// </summary>
	public static void RarityBorderParticle(ParticleSystem particles, Rect borderRect, Color color)
	{
		Vec vec = new Vec(borderRect.x, borderRect.y);
		if (Mutil.NextRand() < 0.5)
		{
			vec.x += Mutil.NextRand() * (borderRect.w - 1.0);
			vec.y += ((Mutil.NextRand() > 0.5) ? borderRect.h : 0.0);
		}
		else
		{
			vec.x += ((Mutil.NextRand() > 0.5) ? (borderRect.w - 1.0) : 0.0);
			vec.y += Mutil.NextRand() * borderRect.h;
		}
		Vec vel = Mutil.RandVel() * 20.0;
		particles.Add(new Particle
		{
			pos = vec,
			size = 2.0,
			vel = vel,
			color = color.gain((Mutil.NextRand() > 0.5) ? 1.0 : 0.5),
			dragCoef = 2.0 + 2.0 * Mutil.NextRand(),
			lifetime = 0.2 + 0.8 * Mutil.NextRand()
		});
	}

	public static void EmitFire(int nParticles, Vec pos)
	{
		for (int i = 0; i < nParticles; i++)
		{
			Particle particle = new Particle
			{
				pos = pos,
				lifetime = 2.0 + Mutil.NextRand() * 1.0,
				size = 5.0 + Mutil.NextRand() * 10.0,
				vel = Mutil.RandVel() * 50.0 + new Vec(10.0, 20.0),
				dragCoef = 5.0,
				dragVel = new Vec(0.0, 120.0)
			};
			PFX.combatExplosion.Add(particle);
			// Each fire particle gets a smoke twin with the same position, motion and lifetime but
			// 3.5 to 7 px larger, so the smoke layer rims the fire.
			PFX.combatExplosionSmoke.Add(new Particle
			{
				pos = particle.pos,
				lifetime = particle.lifetime,
				size = particle.size + 3.5 + 3.5 * Mutil.NextRand(),
				vel = particle.vel,
				dragCoef = particle.dragCoef,
				dragVel = particle.dragVel
			});
		}
	}

	public static void ShipExplosion(State s, Rect shipRect)
	{
		// Shake and flash are added to the State's current values, so explosions in quick
		// succession stack.
		Audio.Play(FSPRO.Event.Hits_ShipExplosion);
		s.shake += 2.0;
		s.flash += new Color(1.0, 0.3, 0.05, 1.0).gain(0.5);
		Color outlineColor = new Color("ff8a5c");
		// Each poof is 10 to 45 px, and squaring the random value makes small ones common. It
		// drifts at 10 px/s along dir and gets an outline twin 4 to 8 px larger on the under
		// layer.
		void LittlePoof(Vec pos, Vec dir)
		{
			double num6 = 10.0 + System.Math.Pow(Mutil.NextRand(), 2.0) * 35.0;
			Vec vel2 = dir.normalized() * 10.0;
			Particle particle3 = new Particle
			{
				pos = pos,
				lifetime = 10.0,
				size = num6,
				vel = vel2,
				dragCoef = 1.0,
				color = new Color(1000.0, 1000.0, 1000.0, 1.0),
				sizeMode = SizeMode.Constant
			};
			PFX.combatExplosion.Add(particle3);
			PFX.combatExplosionUnder.Add(new Particle
			{
				pos = particle3.pos,
				lifetime = particle3.lifetime,
				size = particle3.size + 4.0 + Mutil.NextRand() * 4.0,
				vel = particle3.vel,
				dragCoef = particle3.dragCoef,
				color = outlineColor,
				sizeMode = SizeMode.Constant
			});
		}
		// Makes twenty particles that shrink linearly from the base size toward zero. Their
		// velocity blends from random toward dir × 8, and a positive y component is halved first.
		void MakeTendril(Vec pos, Vec dir)
		{
			double num5 = 0.65 * (10.0 + System.Math.Pow(Mutil.NextRand(), 2.0) * 25.0);
			int num4 = 20;
			double num3 = 25.0 + 75.0 * Mutil.NextRand();
			Vec vec = dir * 8.0;
			if (vec.y > 0.0)
			{
				vec.y *= 0.5;
			}
			int num8 = 0;
			for (int n = 0; n < num4; n++)
			{
				double num7 = (double)n / (double)num4;
				_ = System.Math.Round(num7 * Mutil.NextRand() * 5.0) / 5.0;
				Particle particle2 = new Particle
				{
					pos = pos + num7 / num3 * vec.normalized(),
					lifetime = 100.0,
					size = num5 * (1.0 - num7),
					vel = vec * num7 + (1.0 - num7) * Mutil.RandVel() * 10.0,
					dragCoef = 2.0,
					delay = num8,
					sizeMode = SizeMode.Constant
				};
				PFX.combatExplosion.Add(particle2);
				PFX.combatExplosionUnder.Add(new Particle
				{
					pos = particle2.pos,
					lifetime = particle2.lifetime,
					size = particle2.size + 4.0 + Mutil.NextRand() * 4.0,
					vel = particle2.vel,
					dragCoef = particle2.dragCoef,
					delay = particle2.delay,
					color = outlineColor,
					sizeMode = SizeMode.Constant
				});
			}
		}
		// Places one blast per 16 px of ship width, so a width of 64 gives 4 blasts at x offsets
		// 8, 24, 40 and 56.
		double num = System.Math.Abs(shipRect.w / 16.0);
		for (double num2 = 0.0; num2 < num; num2 += 1.0)
		{
			double num3 = 0.65 * (50.0 + Mutil.NextRand() * 30.0);
			Vec vec = new Vec(shipRect.x, shipRect.y) + new Vec(8.0 + shipRect.w * num2 / num, shipRect.h * Mutil.NextRand());
			Particle particle = new Particle
			{
				pos = vec,
				lifetime = 10.0,
				size = num3,
				color = new Color(1000.0, 1000.0, 1000.0, 1.0),
				sizeMode = SizeMode.Constant
			};
			PFX.combatExplosion.Add(particle);
			PFX.combatExplosionUnder.Add(new Particle
			{
				pos = particle.pos,
				lifetime = particle.lifetime,
				size = particle.size + 4.0 + Mutil.NextRand() * 4.0,
				color = outlineColor,
				sizeMode = SizeMode.Constant
			});
			// Each blast sprouts 4 to 6 tendrils, then 8 to 10 poofs. Each starts 13 to 21 px out
			// along a random direction that also sets its heading.
			double num8 = 4.0 + Mutil.NextRand() * 2.0;
			for (double num9 = 0.0; num9 < num8; num9 += 1.0)
			{
				Vec dir = num3 / 2.5 * Mutil.RandVel().normalized();
				MakeTendril(vec + dir, dir);
			}
			double num10 = 8.0 + Mutil.NextRand() * 2.0;
			for (double num11 = 0.0; num11 < num10; num11 += 1.0)
			{
				Vec dir2 = num3 / 2.5 * Mutil.RandVel().normalized();
				LittlePoof(vec + dir2, dir2);
			}
		}
	}
}
