/// <summary>
/// Backdrop of the map screen: the current zone's own background art (MapBase.RenderBg).
/// </summary>
public class BGShowMapArt : BG
{
	/// <summary>
	/// The map screen has no camera, so the art is drawn unscrolled.
	/// </summary>
	public void Render(G g, double t) => Render(g, t, new Vec());

	public override void Render(G g, double t, Vec offset) => g.state.map.RenderBg(g, t, offset);
}
