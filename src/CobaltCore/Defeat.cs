/*
 * Timed death sequence lasting DURATION seconds: each frame Render advances timer, ramps up screen
 * shake near the end, spawns particles at a rate that grows with progress and swirls them around
 * the screen center, and types out voidLine between a fade from black and a fade to white. The
 * route closes once timer passes DURATION.
 */
using System;
using System.Linq;

namespace CobaltCore;

public class Defeat : Route
{
    public static double DURATION = 10.8;
    public const double VOID_LETTERS_PER_SECOND = 4;
    public double timer = 0;

    public string voidLine = "THIS IS NOT THE END";
    ParticleSystem pfx = new ParticleSystem
    {
        blend = BlendMode.Screen,
        gradient = new () { Colors.black, Colors.textMain, Colors.black }
    };
    private double pendingParticles;

    public override bool GetShowCockpit()
    {
        return false;
    }

    public override bool CanBeDeadHere()
    {
        return true;
    }

    public override bool GetShowCornerMenu()
    {
        return false;
    }

    public override bool GetShowCursor()
    {
        return false;
    }

    public override void Render(G g)
    {
        // prevent screenshake after you die
        g.state.shake = 0;
        timer += g.dt;
        if (timer > DURATION)
        {
            LeaveScreen(g);
        }
        else
        {
            // Shake stays 0 until 80% of the duration (8.64 s), then rises to 4 at the end.
            g.state.shake = Mutil.Clamp(Mutil.Remap(DURATION * 0.8, DURATION, 0, 4, timer), 0, 4);
        }

		// Accumulates fractional particle counts: none before 10% of the duration, rising to 1000
		// per second at the end. At the halfway point, (0.5 - 0.1) / 0.9 gives about 444 per
		// second.
		pendingParticles += g.dt * 1000 * Mutil.RemapClamped(0.1, 1.0, 0.0, 1.0, timer / DURATION);
		while (pendingParticles > 0)
        {
			var vel = Mutil.RandVel() * 200;
			vel += vel.normalized() * 70;
            pfx.Add(new Particle()
            {
                pos = G.screenSize / 2 + vel,
                vel = vel * 0.5,
                lifetime = 2,
                size = Mutil.NextRand() * 3,
                sizeMode = SizeMode.Constant
            });
            pendingParticles--;
        }
        foreach (Particle p in pfx.particles)
        {
            Vec d = p.pos - G.screenSize / 2;
            // Rotates each particle about the screen center by -g.dt every frame, giving a steady
            // swirl.
            p.pos = d.rotate(-g.dt) + G.screenSize / 2;
        }

        // Letters appear between 40% and 60% of the duration; the 19 characters of the default
        // line come out over about 2.16 s.
        double extraLettersToShow = Mutil.Remap(DURATION * 0.4, DURATION * 0.6, 0, voidLine.Count(), timer);
		Draw.Text(voidLine, 240, 134, color: Colors.textMain, align: TAlign.Center, progress: (int)extraLettersToShow);
		Draw.Rect(-1000, -1000, 2000, 2000, new Color(0, 0, 0, Mutil.Remap(DURATION * 0.25, DURATION * 0.50, 1, 0, timer)));
		Draw.Rect(-1000, -1000, 2000, 2000, new Color(1, 1, 1, Mutil.Remap(DURATION * 0.5, DURATION, 0, 1, timer)));
		// The step passed to the particles grows with progress, up to 5 times dt at the end, so
		// they speed up.
		pfx.Render(g.dt * timer / DURATION * 5);
	}

	public void LeaveScreen(G g)
	{
		// prevent screenshake after you die
		g.state.shake = 0;
		g.CloseRoute(this);
	}

	public override MusicState? GetMusic(G g)
	{
		return Music.death;
	}
}
