/*
 * Shows the boot sprite glitched over black, with a glitch seed that steps three times per second
 * from state.time, under a faint blue wash.
 */
using System;

namespace Cobalt.Core;

public class BGBootSequence : BG
{
	public override void Render(G g, double t, Vec offset)
	{
		int zoom = 2;
		
		Draw.Fill(Colors.black);
		
		SpriteUtil.GlitchSprite(Spr.cockpit_boot, 0, 0, 240 * zoom, new Vec(480, 270), (int)Math.Round(g.state.time * 3), 1, Colors.white.fadeAlpha(0.2));
		
		Draw.Fill(new Color(0, 0.2, 1).fadeAlpha(0.1));
	}
}
