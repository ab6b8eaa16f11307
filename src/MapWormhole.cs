/*
 * Map node that, when entered, logs the visit and sends the run to a new MapMagic zone through
 * GoToZone, whatever the current map is.
 */
using System.Collections.Generic;

public class MapWormhole : MapNodeContents
{
	public override void Render(G g, Vec v)
	{
		Draw.Sprite(Spr.map_wormhole, v.x, v.y);
	}

	public override List<Tooltip> GetTooltips(G g)
	{
		return new() { new TTText(Loc.T("map.node.wormhole", "A wormhole to another sector???")) };
	}

	public override Route MakeRoute(State s)
	{
		Analytics.Log(s, "mapWormhole", (s.map.GetZoneDialogueTag(), s.map.currentLocation));
		return s.GoToZone(new MapMagic());
	}
}
