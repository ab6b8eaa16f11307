/*
 * Draws a black hole scene that drifts with state.time instead of the given offset; the rocks get
 * the negated offset, so they drift the opposite way. Three circle sprites stack at 2-pixel steps
 * down-right: a faint additive one, a half-white one, then a black one on top, which leaves a
 * bright crescent on the upper-left edge.
 */
using Microsoft.Xna.Framework.Graphics;

namespace Cobalt.Core;

public class BGBlackHole : BG
{
	public override void Render(G g, double t, Vec offset)
	{
		var map = g.state.map;
		offset = new Vec(-100, 100) * g.state.time;
		var center = new Vec(240, 135);
		Color col1 = new Color(0.4, 0.120, 0.4);
		BGComponents.NormalStars(g, map.age, offset);
		BGComponents.RegularNebula(g, offset, col1.gain(0.5));
		BGComponents.JaggedRocks(g, -offset, Colors.black, 2.0);
		Glow.Draw(center, 600, new Color(1, 0, 0.5).gain(0.5));
		Glow.Draw(new Vec(480, 0), 1000, col1.gain(1));
		
		Draw.Sprite(Spr.effects_circles_circle_512, center.x + 146 + 0, center.y + 116 + 0, false, false, 0, null, new Vec(0.5, 0.5), null, null, new Color(1, 1, 1, 0.15), BlendState.Additive);
		Draw.Sprite(Spr.effects_circles_circle_512, center.x + 148 + 0, center.y + 118 + 0, false, false, 0, null, new Vec(0.5, 0.5), null, null, new Color(1, 1, 1, 0.5));
		Draw.Sprite(Spr.effects_circles_circle_512, center.x + 150 + 0, center.y + 120 + 0, false, false, 0, null, new Vec(0.5, 0.5), null, null, Colors.black);
	}
}
