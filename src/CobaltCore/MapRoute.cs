/*
 * Draws the run's map of markers and the paths between them behind the cockpit, and lets the
 * player pick the next node by mouse or gamepad. RenderBehindCockpit centres the marker bounds
 * vertically, draws the background and zone label, draws the path lines, then draws each marker
 * through DrawMapMarker. Each marker box is keyed by its position string and carries neighbour
 * hints for gamepad navigation. Clicks go through OnMouseDown to OnClickDestination, which changes
 * the route to map.MakeRoute for that node. When shown while another route is active, the map is a
 * non-clickable preview with a back button.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using FSPRO;
using torberel.text;

namespace CobaltCore;

public partial class MapRoute : Route, OnMouseDown, OnInputPhase
{
	/// <summary>
	/// Seconds accumulated across RenderBehindCockpit calls.
	/// </summary>
	private double uiTimer;
	const double TIME_TO_SHOW_CHOICES_BEFORE_ACCEPTING_INPUT = 0.5;

	public override bool GetShowOverworldPanels()
	{
		return true;
	}

	public override void RenderBehindCockpit(G g)
	{
		uiTimer += g.dt;

		var map = g.state.map;
		var markers = map.markers;

		// Calc Zoom
		var bounds = Rect.FromPoints(map.markers.Select(mm => map.GetMarkerPos(mm.Key)));
		var mid = new Vec((bounds.x + bounds.x2) / 2, (bounds.y + bounds.y2) / 2);
		// Offset that would place the bounds' centre at the screen centre; only its y is used,
		// because x is fixed at 20. For example, with bounds spanning y 0 to 200, screenTL.y is
		// half the screen height minus 100.
		var screenTL = G.screenSize / 2 - mid;
		bool isPreview = g.state.route != this;

		new BGShowMapArt().Render(g, g.state.map.age);

		// Zone Label
		var col = map.GetPrimaryColor().normalize().gain(1.5);
		var text = $"<c={map.GetPrimaryColor().normalize().gain(1)}>{Loc.T("map.zoneLabel", "Zone: {0}", map.GetLocName())}</c>";
		// The first draw only measures the label text; adding 32 of padding gives the width of the
		// three-slice plate, whose right edge sits at 440. The text is then drawn again so it sits
		// on top of the plate.
		int wid = (int)Draw.Text(text, 425, 15, align: TAlign.Right, color: col).w + 32;
		SpriteUtil.ThreeSlice(Spr.map_map_label, 440 - wid, 12, wid, 14, 80, 15, 1, g.state.map.GetCockpitTint());
		
		Draw.Text(text, 425, 15, align: TAlign.Right, color: col);

		Vec origin = g.Push(null, new Rect(20, screenTL.y, 0, 0), onInputPhase: this).rect.xy;

		// Each entry in a marker's paths is an x column in the next row (y + 1), so each line
		// joins a marker to one marker above it.
		foreach (var kvp in markers)
			foreach (int i in kvp.Value.paths)
			{
				int wiggleRoom = 0;

				Vec offsetA = map.GetMarkerPos(kvp.Key);
				Vec offsetB = map.GetMarkerPos(new Vec(i, kvp.Key.y + 1));
				Vec diff = (offsetB - offsetA).normalized() * wiggleRoom;
				diff = diff.round();
				offsetA = offsetA + diff;
				offsetB = offsetB - diff;

				Color color = map.GetUnvisitedColor();

				// A path is highlighted when both of its ends were visited, or, outside preview,
				// when it leads from a visited marker to a node that can be reached now.
				if (kvp.Value.wasVisited && map.markers[new Vec(i, kvp.Key.y + 1)].wasVisited)
					color = map.GetActiveChoiceColor();

				if (!isPreview && kvp.Value.wasVisited && map.CanGoHere(new Vec(i, kvp.Key.y + 1)))
					color = map.GetActiveChoiceColor();

				int w = 3;

				var oA = origin + offsetA;
				var oB = origin + offsetB;
				// The black line, 2 wider, is drawn first as an outline beneath the coloured line.
				Draw.Line(oA.x, oA.y, oB.x, oB.y, width: w + 2, color: Colors.black);
				Draw.Line(oA.x, oA.y, oB.x, oB.y, width: w, color: color);
			}
		
		foreach (var pair in markers)
		{
			DrawMapMarker(g, map, pair, isPreview);
		}
		g.Pop();
	}

	private void DrawMapMarker(G g, MapBase map, KeyValuePair<Vec, Marker> pair, bool isPreview)
	{
		bool canGoHere = !isPreview && map.CanGoHere(pair.Key);
		bool isYouAreHere = map.currentLocation == pair.Key;
		bool visited = pair.Value.wasVisited;

		Color color = canGoHere || isYouAreHere ? map.GetActiveChoiceColor() : (visited ? map.GetActiveChoiceColor()  : map.GetUnvisitedColor());

		UIKey? left = null;
		// The nearest existing marker to the left in the same row becomes the gamepad left hint;
		// the scan to the right below is bounded by x < h.
		for (int x = ((int)pair.Key.x) - 1; x >= 0; x--)
		{
			Vec checkPos = new(x, pair.Key.y);
			if (map.markers.ContainsKey(checkPos))
			{
				left = new(UK.map_node, str: DB.VecStringCache(checkPos));
				break;
			}
		}

		UIKey? right = null;
		(var w, var h) = map.GetDim();
		for (int x = ((int)pair.Key.x) + 1; x < h; x++)
		{
			Vec checkPos = new(x, pair.Key.y);
			if (map.markers.ContainsKey(checkPos))
			{
				right = new(UK.map_node, str: DB.VecStringCache(checkPos));
				break;
			}
		}

		// The up hint prefers the marker straight above, then up-right, then up-left; the down
		// hint prefers straight below, then down-left, then down-right.
		Vec? up = null;
		if (map.markers.ContainsKey(pair.Key + new Vec(0, 1)))
			up = pair.Key + new Vec(0, 1);
		else if (map.markers.ContainsKey(pair.Key + new Vec(1, 1)))
			up =  pair.Key + new Vec(1, 1);
		else if (map.markers.ContainsKey(pair.Key + new Vec(-1, 1)))
			up =  pair.Key + new Vec(-1, 1);

		Vec? down = null;
		if (map.markers.ContainsKey(pair.Key + new Vec(0, -1)))
			down = pair.Key + new Vec(0, -1);
		else if (map.markers.ContainsKey(pair.Key + new Vec(-1, -1)))
			down = pair.Key + new Vec(-1, -1);
		else if (map.markers.ContainsKey(pair.Key + new Vec(1, -1)))
			down = pair.Key + new Vec(1, -1);

		// Only nodes reachable outside preview take clicks; in debug, holding shift makes every
		// node clickable.
		bool canClick = (!isPreview && map.CanGoHere(pair.Key)) || (FeatureFlags.Debug && Input.shift);

		UIKey? upKey = up.HasValue ? new UIKey(UK.map_node, str: DB.VecStringCache(up.Value)) : null;
		UIKey? downKey = down.HasValue ? new UIKey(UK.map_node, str: DB.VecStringCache(down.Value)) : null;

		// Gamepad auto-focus lands on the current location in preview and on reachable nodes
		// otherwise.
		var box = g.Push(new UIKey(UK.map_node, str: DB.VecStringCache(pair.Key)), new Rect(0, 0, 24, 24) + map.GetMarkerPos(pair.Key) - new Vec(12, 12),
			onMouseDown: canClick ? this : null, autoFocus: isPreview ? isYouAreHere : canGoHere,
			rightHint: right, downHint: downKey, upHint: upKey, leftHint: left);
		Vec mapAsPos = box.rect.xy;

		if (box.IsHover())
		{
			var offset = mapAsPos + new Vec(22, 22);
			if (isYouAreHere)
				g.tooltips.Add(offset, new TTText(Loc.T("map.node.youAreHere", "YOU ARE HERE!")) { color = Colors.downside });
			g.tooltips.Add(offset, pair.Value.GetTooltips(g));
		}

		bool hoverOrFlash = box.IsHover() && canGoHere;
		// Reachable nodes blink with a 0.5-second cycle. At time 1.1, Mod(2.2, 1) = 0.2 lightens
		// the colour; at 1.3 the value is 0.6, so it does not.
		if (canGoHere && Mutil.Mod(g.state.time * 2, 1) < 0.5)
			color = Color.Lerp(color, Colors.white, 0.6);
		if (hoverOrFlash)
			color = Colors.white;

		Draw.Sprite(Spr.map_outline, mapAsPos.x, mapAsPos.y, color: color);
		if (isYouAreHere)
			Draw.Sprite(Spr.map_you_are_here, mapAsPos.x, mapAsPos.y - 3, color: Colors.redd);

		if (canGoHere)
			Draw.Sprite(Spr.map_reticle, mapAsPos.x - 1, mapAsPos.y - 1, color: color);

		pair.Value.contents.Render(g, box.rect.xy);

		g.Pop();
	}
	public override void Render(G g)
	{
		// The back button exists only in preview, when another route is the active one.
		if (!(g.state.route == this))
		{
			SharedArt.ButtonText(g, new Vec(411, 210), UK.map_back, Loc.T("uiShared.btnBack"), textColor: Colors.textMain, onMouseDown: this);
		}
	}

	public void OnInputPhase(G g, Box b)
	{
		if (Input.GetGpDown(Btn.B, consume: true))
			g.CloseRoute(this);
	}

	public void OnMouseDown(G g, Box b)
	{
		// Node boxes carry their map position as the key's string; OnClickDestination plays the
		// click and checks reachability, and debug shift-clicks force the trip as canClick allows.
		if (b.key?.StringFor(UK.map_node) is string pos)
		{
			// The key string is matched back to a Vec by a linear search over all marker
			// positions.
			foreach (Vec key in g.state.map.markers.Keys)
			{
				if (DB.VecStringCache(key) == pos)
				{
					// A trip is forced only for a debug shift-click on a node that is not normally
					// reachable.
					OnClickDestination(g, key, FeatureFlags.Debug && Input.shift && !g.state.map.CanGoHere(key));
					return;
				}
			}
		}
		if (b.key == UK.map_back)
		{
			Audio.Play(Event.Click);
			g.CloseRoute(this);
		}
	}

	public void OnClickDestination(G g, Vec key, bool force = false)
	{
		if (!force && g.state.route is not MapRoute)
			return; // fix for a crash. Clicking very fast on the map resulting multiple events being pushed. This guards against that.

		var map = g.state.map;
		if (!map.CanGoHere(key) && !force)
			return;
        Audio.Play(Event.Click);

        // Forced trips reset the battle's hasSeenPreDialogue flag and go through ChangeRoute_CHEAT
        // instead of ChangeRoute.
        if (force)
		{
			if (map.markers[key].contents is MapBattle mapBattle)
				mapBattle.hasSeenPreDialogue = false;
			g.state.ChangeRoute_CHEAT(() => map.MakeRoute(g.state, key));
		}
		else
			g.state.ChangeRoute(() => map.MakeRoute(g.state, key));
	}
}
