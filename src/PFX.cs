/*
 * Owns the global particle and spark systems, each set up with a blend mode or a color gradient.
 * One group sits in combat space and another in screen space. RenderCombatParticles draws the
 * combat group shifted by an offset, and RenderScreenSpace draws the screen-space group without
 * one. ClearAll empties all twelve systems.
 */
using System.Collections.Generic;

public static class PFX
{
	public static ParticleSystem combatAlpha = new ParticleSystem();

	public static ParticleSystem combatAdd = new ParticleSystem
	{
		blend = BlendMode.Add
	};

	public static Sparks combatSparks = new Sparks();

	public static ParticleSystem combatExplosion = new ParticleSystem
	{
		gradient = Colors.blackbody
	};

	public static ParticleSystem combatExplosionUnder = new ParticleSystem();

	public static ParticleSystem combatExplosionSmoke = new ParticleSystem
	{
		gradient = Colors.smoke
	};

	public static ParticleSystem combatExplosionWhiteSmoke = new ParticleSystem
	{
		gradient = Colors.whiteSmoke
	};

	/// <summary>
	/// Ramps white, white, black over each particle's age, drawn with screen blending.
	/// </summary>
	public static ParticleSystem combatScreenFadeOut = new ParticleSystem
	{
		gradient = new List<Color>
		{
			Colors.white,
			Colors.white,
			Colors.black
		},
		blend = BlendMode.Screen
	};

	public static ParticleSystem screenSpaceAdd = new ParticleSystem
	{
		blend = BlendMode.Add
	};

	public static ParticleSystem screenSpaceAlpha = new ParticleSystem();

	public static ParticleSystem screenSpaceExplosion = new ParticleSystem
	{
		gradient = Colors.blackbody
	};

	public static Sparks screenSpaceSparks = new Sparks();

	/// <summary>
	/// Each Render call both advances its system by dt and draws it, so this list fixes the draw
	/// order. Each system should appear once per frame, because a second call would age its
	/// particles twice.
	/// </summary>
	public static void RenderCombatParticles(double dt, Vec offset)
	{
		combatAlpha.Render(dt, offset);
		combatAdd.Render(dt, offset);
		combatSparks.Render(dt, offset);
		combatExplosionUnder.Render(dt, offset);
		combatExplosionSmoke.Render(dt, offset);
		combatExplosionWhiteSmoke.Render(dt, offset);
		combatExplosion.Render(dt, offset);
		combatScreenFadeOut.Render(dt, offset);
	}

	public static void RenderScreenSpace(double dt)
	{
		screenSpaceExplosion.Render(dt);
		screenSpaceAlpha.Render(dt);
		screenSpaceAdd.Render(dt);
		// Sparks.Render has no default offset, so a zero Vec is passed to match the other
		// screen-space systems.
		screenSpaceSparks.Render(dt, default(Vec));
	}

	public static void ClearAll()
	{
		combatAlpha.Clear();
		combatAdd.Clear();
		combatExplosion.Clear();
		combatExplosionUnder.Clear();
		combatExplosionSmoke.Clear();
		combatExplosionWhiteSmoke.Clear();
		screenSpaceExplosion.Clear();
		screenSpaceAdd.Clear();
		screenSpaceAlpha.Clear();
		combatScreenFadeOut.Clear();
		combatSparks.Clear();
		screenSpaceSparks.Clear();
	}
}
