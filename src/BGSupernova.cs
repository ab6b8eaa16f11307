/// <summary>
/// Draws a huge orange star above the top edge, with stars, nebula and glows. FlareUp sets flare to
/// 1. Each frame flare decays at rate 3 while flareDamp eases toward it, and flareDamp brightens
/// the glow and adds a screen-blended red fill.
/// </summary>
public class BGSupernova : BG
{
	private double flare;

	private double flareDamp;

	public override void Render(G g, double t, Vec offset)
	{
		// flareDamp follows flare before flare decays, so it rises smoothly after FlareUp instead
		// of jumping.
		flareDamp = Mutil.LerpDelta(flareDamp, flare, 3.0, g.dt);
		flare *= Mutil.DeltaRate(3.0, g.dt);
		MapBase map = g.state.map;
		// Vertical parallax is cut to 20%, and the star follows 70% of the horizontal offset.
		offset.y *= 0.20000000298023224;
		Vec vec = new Vec(offset.x * 0.699999988079071 + G.screenSize.x / 2.0, -200.0);
		Color col = new Color(0.89999997615814209, 0.5, 0.009999999776482582, 1.0).gain(1.2000000476837158);
		Color color = new Color(1.0, 0.20000000298023224, 0.009999999776482582, 1.0);
		BGComponents.NormalStars(g, map.age, offset);
		BGComponents.RegularNebula(g, offset, new Color(0.40000000596046448, 0.119999997317791, 0.019999999552965164, 1.0).gain(0.5));
		Glow.Draw(vec, 1000.0, Color.Lerp(col, color, 0.5));
		BGComponents.BigGlowingStar(vec, col);
		BGComponents.RegularGlowMono(g, offset + new Vec(0.0, map.age * 100.0), color.gain(0.5 + flareDamp), new Vec(0.4000000059604645, 1.0));
		// The threshold is 1/255, so the fill is skipped once it would be less than one 8-bit
		// colour step.
		if (flareDamp > 0.0039215686274509803)
		{
			Draw.Fill(color.gain(flareDamp), BlendMode.Screen);
		}
	}

	public void FlareUp()
	{
		flare = 1.0;
		Audio.Play(FSPRO.Event.Status_PowerDown);
	}
}
