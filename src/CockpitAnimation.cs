/// <summary>
/// Draws the cockpit frame and, on screens that ask for it, the crew panel. The crew slide in
/// again each time the panel reappears.
/// </summary>
public class CockpitAnimation
{
	public bool showOverworldPanel;

	private double panelTimer;

	public void Update(G g)
	{
		panelTimer = showOverworldPanel ? panelTimer + g.dt : 0.0;
	}

	public void RenderCockpitFrame(G g)
	{
		Draw.Sprite(Spr.cockpit_cockpit, -50, -50, color: g.state.map.GetCockpitTint());
	}

	/// <summary>
	/// With a threshold, the panel only shows once it has been up longer than that many seconds.
	/// </summary>
	public void RenderOverworldInfoPanel(G g, double? showIfGreaterThanSeconds)
	{
		if (!showOverworldPanel || panelTimer <= (showIfGreaterThanSeconds ?? 0.0))
			return;
		g.Push(null, new Rect(Combat.marginRect.x, Combat.marginRect.y, 0, 0));
		Character.RenderComputer(g, new Vec(52 + g.cornerMenu.GetExtraOffset(), -28));
		Character.RenderCharacters(g, new Vec(0, 9), introTimer: panelTimer);
		g.Pop();
	}
}
