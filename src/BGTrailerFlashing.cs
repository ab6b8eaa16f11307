/*
 * Cycles through eleven scenes at five per second, showing each for 0.2 s and repeating every 2.2
 * s. The boot sequence fills the odd slots, between vault, planet, black hole and crime scenes.
 * Every scene except the vault is built new on each call, so its fields start fresh each frame.
 * After the chosen scene, _JustUpdate runs with the frame time.
 */
using System;

public class BGTrailerFlashing : BG
{
	public override void Render(G g, double t, Vec offset)
	{
		Draw.Fill(Colors.black);
		int num = 11;
		int num2 = 5;
		// For example, t = 1.3 gives floor(6.5) = 6, and 6 mod 11 is 6, which selects the city
		// scene.
		double expected = Mutil.Mod(Math.Floor(t * (double)num2), num);
		int num3 = 0;
		// Each test post-increments num3, so the k-th branch compares against k, counting from 0.
		// Adding or removing a branch shifts every later slot.
		if (num3++ == expected)
		{
			BGVault.DrawVaultBg(g, default(Vec), 1.0);
		}
		else if (num3++ == expected)
		{
			new BGBootSequence().Render(g, t, default(Vec));
		}
		else if (num3++ == expected)
		{
			new BGPlanetVolcanic().Render(g, t, default(Vec));
		}
		else if (num3++ == expected)
		{
			new BGBootSequence().Render(g, t, default(Vec));
		}
		else if (num3++ == expected)
		{
			BGVault.DrawVaultBg(g, default(Vec), 1.0, cobaltExploded: true, cobaltExplodedFg: true, showOverlook: false, extraDark: true);
		}
		else if (num3++ == expected)
		{
			new BGBootSequence().Render(g, t, default(Vec));
		}
		else if (num3++ == expected)
		{
			new BGPlanetCity().Render(g, t, default(Vec));
		}
		else if (num3++ == expected)
		{
			new BGBootSequence().Render(g, t, default(Vec));
		}
		else if (num3++ == expected)
		{
			new BGBlackHole().Render(g, t, default(Vec));
		}
		else if (num3++ == expected)
		{
			new BGBootSequence().Render(g, t, default(Vec));
		}
		else if (num3++ == expected)
		{
			new BGCrime().Render(g, t, default(Vec));
		}
		else if (num3++ == expected)
		{
			new BGBootSequence().Render(g, t, default(Vec));
		}
		_JustUpdate(g, g.dt);
	}

	public static void JustLetterbox(G g, double t)
	{
		BGComponents.Letterbox();
	}
}
