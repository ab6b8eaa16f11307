/*
 * Draws two stars circling each other. Every Render eases orbit toward orbitTarget and the screen
 * flash toward flare, and FlareUp moves the target and restarts the flash. FlareUp sets the target
 * to the next whole number for a bad flare, or that plus a half for a good one, so the PingPong
 * colour blend swings between the two colours: starting from 0, good gives 0.5, then bad gives 1,
 * then good gives 1.5.
 */
using System;
using FSPRO;

namespace Cobalt.Core;

public class BGBinaryStar : BG
{
	private Color goodColor = new Color(0.01, 0.05, 0.5);
	private Color badColor = new Color(0.5, 0.15, 0.01);

	public bool isGood;
	public double flare;
	public double flareDamp;
	public double orbit;
	public double orbitTarget = 0;

	public override void Render(G g, double t, Vec offset)
	{
		orbit = Mutil.LerpDelta(orbit, orbitTarget, 3.0, g.dt);
		flareDamp = Mutil.LerpDelta(flareDamp, flare, 3, g.dt);
		// flare decays each frame while flareDamp trails it, so the flash fades smoothly after
		// FlareUp sets flare to 1.
		flare *= Mutil.DeltaRate(2.5, g.dt);
		
		var map = g.state.map;

		offset.y *= 0.2;
		
		double lerp = Mutil.PingPong(orbit, 0.5) * 2;
		
		Color col1 = Color.Lerp(badColor, goodColor, lerp);

		BGComponents.NormalStars(g, map.age, offset);
		BGComponents.RegularNebula(g, offset, col1.gain(0.5));

		var center = new Vec(450, 200);
		double tilt = -Math.PI / 10;

		center.x += offset.x * 0.2;

		var startAngle = orbit * Math.PI * 2 + 8.4823001646924405;
		var offsetLength = 50;
		
		// Scaling y by 0.2 flattens the orbit into an ellipse, which is then tilted by -π/10.
		var offset1 = (Vec.FromAngle(startAngle) * new Vec(1, 0.2) * offsetLength).rotate(tilt);
		var offset2 = (Vec.FromAngle(startAngle + Math.PI) * new Vec(1, 0.2) * offsetLength).rotate(tilt);
		
		var starPosA = center + offset1;
		var starPosB = center + offset2;

		var offsetSin1 = Math.Sin(startAngle);
		var offsetSin2 = Math.Sin(startAngle + Math.PI);
		// The star with the lower sine is drawn first, so it sits underneath. A higher sine also
		// gives larger size and alpha arguments: 120 and 1 at sine 1, against 20 and 0 at sine -1.
		if (offsetSin1 < offsetSin2)
			BGComponents.Star(starPosA, badColor.gain(3), 70 + 50 * offsetSin1, 0.5 + 0.5 * offsetSin1);
		BGComponents.Star(starPosB, goodColor.gain(20), 70 + 50 * offsetSin2, 0.5 + 0.5 * offsetSin2);
		if (offsetSin1 >= offsetSin2)
			BGComponents.Star(starPosA, badColor.gain(3), 70 + 50 * offsetSin1, 0.5 + 0.5 * offsetSin1);
        
		Glow.Draw(starPosA, 500, badColor.gain(3).gain(0.5 + 0.5*Math.Cos(startAngle + Math.PI)));
		Glow.Draw(starPosB, 500, goodColor.gain(5).gain(0.5 + 0.5*Math.Cos(startAngle)));
		BGComponents.RegularGlowMono(g, offset + new Vec(0, map.age * 100), col1.gain(0.5 + flareDamp), new Vec(0.4, 1.0));
		if (flareDamp > 0.00392156862745098)
			Draw.Fill(color: col1.gain(flareDamp), blend: BlendMode.Screen);
	}

	public void FlareUp(bool isGood, bool playSound)
	{
		this.isGood = isGood;
		orbitTarget = Math.Ceiling(orbitTarget) + (isGood ? 0.5 : 0.0);
		flare = 1.0;
		if (playSound)
		{
			if (!isGood)
				Audio.Play(Event.Status_PowerDown);
			else
				Audio.Play(Event.Status_PowerUp);
		}
	}
}
