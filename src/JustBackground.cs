/// <summary>
/// Debug route opened from the background viewer (ViewBg): draws one BG over the whole screen.
/// The movement flags drift the camera offset so the parallax layers can be checked.
/// </summary>
public class JustBackground : Route
{
	public BG bg;
	public bool xMovement;
	public bool yMovement;
	private double time;

	public override bool GetShowCockpit() => false;

	public override void DrawBG(G g)
	{
		time += g.dt;
		// Forward drift runs at combat's 48 px per second; sideways at 16 px, one combat camera
		// step, per second.
		Vec offset = new Vec(xMovement ? time * -16 : 0, yMovement ? time * 48 : 0);
		bg?.Render(g, time, offset);
		bg?.RenderOverShips(g, time, offset);
	}
}
