/// <summary>
/// Fixed dialogue scene that ignores the caller's offset: a black fill, stars drifting left at 12
/// px/s, a tinted asteroid centred at (480, 135) and a magenta glow drifting at 48 px/s.
/// </summary>
public class BGStoneGuyDialogue : BG
{
	public override void Render(G g, double t, Vec offset)
	{
		offset = new Vec(0.0, 0.0);
		Draw.Fill(Colors.black);
		BGComponents.NormalStars(g, t, new Vec(t * -12.0, 0.0));
		Draw.Sprite(Spr.bg_stoneGuyAsteroid, 480.0, 135.0, flipX: false, flipY: false, 0.0, null, new Vec(0.5, 0.5), null, null, new Color(0.5, 0.6000000238418579, 1.0, 1.0));
		BGComponents.RegularGlowMono(g, new Vec(t * -48.0, 0.0), new Color(1.0, 0.20000000298023224, 1.0, 1.0).gain(0.6000000238418579));
	}
}
