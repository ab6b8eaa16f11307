/// <summary>
/// Draws a glow that fades linearly to nothing over one second.
/// </summary>
public class GlowFX : FX
{
	public Vec pos;

	public Color color;

	public Vec size;

	public override void Render(G g, Vec v)
	{
		Glow.Draw(v + pos, size, color.gain(1.0 - age / 1.0));
	}
}
