using System;

/// <summary>
/// A swollen red star rising from below the screen, filling the lower half with its disc and
/// glow, over a dim red nebula. Vertical camera drift is cut to a fifth, so the star hangs in place
/// while the stars scroll.
/// </summary>
public class BGRedGiant : BG
{
	public override void Render(G g, double t, Vec offset)
	{
		offset.y *= 0.2;
		Color starColor = new Color(1, 0.25, 0.08, 1);
		Draw.Fill(new Color(0.08, 0.01, 0.01, 1));
		BGComponents.RegularNebula(g, offset, starColor.gain(0.35));
		BGComponents.NormalStars(g, g.state.map.age, offset);

		// The 512 px disc sits 150 px below the bottom edge, so only its top cap shows; it follows
		// sideways movement at a fifth, like a far body.
		Vec sunPos = new Vec(offset.x * 0.2 + 300, G.screenSize.y + 150);
		Glow.Draw(sunPos, 1400, starColor.gain(0.5 + 0.05 * Math.Sin(t)));
		BGComponents.BigGlowingStar(sunPos, starColor);
		BGComponents.RegularGlowMono(g, offset, starColor.gain(0.3));
	}
}
