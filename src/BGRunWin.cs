/// <summary>
/// Backdrop of the run-win scenes: a deep blue starfield drifting slowly left under a soft glow.
/// BGChosen fills with bgColor so the scene after it matches.
/// </summary>
public class BGRunWin : BG
{
	public static Color bgColor = new Color("0b0d26");

	public override void Render(G g, double t, Vec offset)
	{
		Draw.Fill(bgColor);
		BGComponents.NormalStars(g, t, new Vec(t * -6, 0));
		BGComponents.RegularGlowMono(g, new Vec(), bgColor.gain(4));
	}
}
