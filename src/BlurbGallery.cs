public class BlurbGallery : Route
{
	public override bool GetShowCockpit() => false;
	
	public override void Render(G g)
	{
		// The vertical line at x 240 marks the shared anchor x of every bubble below.
		Draw.Line(240, 0, 240, 270, 1, Colors.redd.fadeAlpha(0.2));
		Draw.Line(0, 80, 480, 80, 1, Colors.redd.fadeAlpha(0.2));
		Draw.Line(0, 200, 480, 200, 1, Colors.redd.fadeAlpha(0.2));
		Draw.Line(0, 130, 480, 130, 1, Colors.redd.fadeAlpha(0.2));
		
		// Each pair of bubbles shares one anchor point on a guide line, so opposite directions can
		// be compared against the same spot; the 80 and 130 rows differ only in align.
		Blurbs.Render(g, "This one goes right", 240, 80, BlurbDir.Right, isMonospace: true);
		Blurbs.Render(g, "This one goes left", 240, 80, BlurbDir.Left, isMonospace: true);
		Blurbs.Render(g, "This one goes right", 240, 130, BlurbDir.Right, align: -1, isMonospace: true);
		Blurbs.Render(g, "This one goes left", 240, 130, BlurbDir.Left, align: -1, isMonospace: true);
		Blurbs.Render(g, "This one goes up", 240, 200, BlurbDir.Up, isMonospace: true);
		Blurbs.Render(g, "This one goes down", 240, 200, BlurbDir.Down, isMonospace: true);
	}
}
