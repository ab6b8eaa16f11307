/*
 * Map node that offers artifacts: it draws its sprite, gives a one-line tooltip, and on entry logs
 * the visit and opens an artifact reward.
 */
using System.Linq;
using System.Collections.Generic;

public class MapArtifact : MapNodeContents
{
	public override void Render(G g, Vec v)
	{
		Draw.Sprite(Spr.map_artifact, v.x, v.y);
	}

	public override List<Tooltip> GetTooltips(G g)
	{
		return new() { new TTText(Loc.T("map.node.artifact", "An artifact.")) };
	}

	public override Route MakeRoute(State s)
	{
		// The offering has 2 artifacts when any owned artifact is a CargoHold, otherwise 1.
		int num = ((!s.EnumerateAllArtifacts().Any(a => a is CargoHold)) ? 1 : 2);
		Analytics.Log(s, "mapArtifact", (s.map.GetZoneDialogueTag(), s.map.currentLocation));
		return new ArtifactReward
		{
			artifacts = ArtifactReward.GetOffering(s, num, null)
		};
	}
}
