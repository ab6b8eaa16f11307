/*
 * Gives the player an artifact that animates from the mouse position; its tooltips are the
 * add-artifact entry plus the artifact's own.
 */
using System.Collections.Generic;

public class AAddArtifact : CardAction
{
	public Artifact artifact;

	public override void Begin(G g, State s, Combat c)
	{
		artifact.animation = Input.mousePositionPixels;
		s.SendArtifactToChar(artifact);
	}

	public override List<Tooltip> GetTooltips(State s)
	{
		List<Tooltip> tt = new List<Tooltip> { new TTGlossary("action.addArtifact") };
		tt.AddRange(artifact.GetTooltips());
		return tt;
	}
}
