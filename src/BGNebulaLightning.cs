/// <summary>
/// The zone's nebula, thickened with a haze layer, lit by flashes of lightning.
/// </summary>
public class BGNebulaLightning : BG
{
	public override void Render(G g, double t, Vec offset)
	{
		MapBase map = g.state.map;
		Color col = map.GetPrimaryColor();
		Draw.Fill(col);
		BGComponents.RegularNebula(g, offset, col.gain(2));
		BGComponents.NormalStars(g, t, offset);
		BGComponents.Lightning(g, offset);
		// The haze drifts down at 24 px per unit of t, as over a space station in BGVanilla.
		BGComponents.FGHaze(g, offset + new Vec(0, t * 24), col.gain(2).fadeAlpha(0.2));
		BGComponents.RegularGlowMono(g, offset, map.GetVanillaGlowColor());
	}
}
