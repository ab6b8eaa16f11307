/*
 * Scrolls a tunnel vertically. travelDistance accumulates direction * dt and becomes a y scroll of
 * 48 px per unit. That scroll drives the tiled base sprite, the dust and the tunnel walls this
 * class draws itself, while a pulsing purple glow is drawn over the ships. The dust system is left
 * out of JSON.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

public class BGStoneGuy : BG
{
	private static List<Spr> bg = new List<Spr> { Spr.bg_tunnel_base };

	private static List<Spr> tunnelWalls = new List<Spr> { Spr.bg_tunnel_480 };

	public double direction = -1.0;

	public bool clouds;

	public double travelDistance;

	[JsonIgnore]
	public ParticleSystem dust = new ParticleSystem
	{
		gradient = 
		{
			new Color("3e3e3e"),
			new Color("3e3e3e")
		}
	};

	public override bool ShipsCanCastShadows()
	{
		return true;
	}

	public override bool GetDrawsOwnWalls()
	{
		return true;
	}

	public override void Render(G g, double t, Vec offset)
	{
		travelDistance += direction * g.dt;
		double y = 48.0 * travelDistance;
		// Keeps the caller's x but replaces y. For example, with direction -1, after 2 s
		// travelDistance is -2 and y is -96.
		offset = new Vec(offset.x, y);
		Voronois.ScatterVoronoi(g, bg, Vec.One * 1024.0, 0.0, G.screenSize, G.screenSize / 2.0, offset, new Vec(0.5, 0.5));
		dust.Render(g.dt, offset);
		BGComponents.DrawWalls(g, tunnelWalls, 480.0, offset);
	}

	public override void RenderOverShips(G g, double t, Vec offset)
	{
		// Glow gain swings between 0.2 and 0.4.
		Color col = new Color(0.5, 0.20000000298023224, 1.0, 1.0).gain(0.30000001192092896 + 0.10000000149011612 * Math.Sin(t * 3.0));
		Glow.Draw(new Vec(240.0, -100.0), 700.0, col);
	}
}
