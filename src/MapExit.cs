/*
 * Map node for the sector exit. Drawing adds a pink end-of-demo label on demo maps. Entering it
 * logs the visit and then moves the run to the next map's zone, except on the demo map.
 */
using System.Collections.Generic;
using torberel.text;

public class MapExit : MapNodeContents
{
	public override void Render(G g, Vec v)
	{
		Draw.Sprite(Spr.map_exit, v.x, v.y);
		if (g.state.map is MapDemo)
		{
			Draw.Sprite(Spr.miscUI_reticle_side, v.x + 12.0, v.y + 30.0, flipX: false, flipY: true, 0.0, null, new Vec(0.5), null, null, Colors.boldPink);
			Draw.Text(Loc.T("map.node.exit.demoLabel", "END OF\nDEMO"), v.x + 12.0, v.y + 40.0, null, Colors.boldPink, null, null, null, TAlign.Center, dontDraw: false, null, Colors.black);
		}
	}

	public override List<Tooltip> GetTooltips(G g)
	{
		return new() { new TTText(Loc.T("map.node.exit", "A warp point to the next sector.")) };
	}

	public override Route MakeRoute(State s)
	{
		Analytics.Log(s, "mapExit", (s.map.GetZoneDialogueTag(), s.map.currentLocation));
		// On the demo map the exit leads to ZoneIntro, and the zone is not changed.
		if (s.map is MapDemo)
		{
			return new ZoneIntro();
		}
		// In debug builds, holding shift still changes zone but returns a plain MapRoute in place
		// of the route GoToZone gives back.
		if (FeatureFlags.Debug && Input.shift)
		{
			s.GoToZone(s.map.GetNextMap());
			return new MapRoute();
		}
		return s.GoToZone(s.map.GetNextMap());
	}
}
